/// <summary>
/// Draws the title screen: the title texture above a Play Game button that loads the scene named
/// FirstLevel.
/// </summary>
public class GUITitle : UnityEngine.MonoBehaviour 
{
    public UnityEngine.GUISkin GUIHud;
    public UnityEngine.Texture gameTitle;
    private UnityEngine.GUIStyle winStyle;

    void OnGUI() 
    {
        UnityEngine.GUI.skin = GUIHud;
        winStyle = "WinScreen";

        // Height runs 100 pixels short of the screen, so a 600-pixel screen gives a 500-pixel
        // area.
        UnityEngine.Rect buttonRect = new UnityEngine.Rect (25, 25, 300, UnityEngine.Screen.height - 100);

        UnityEngine.GUILayout.BeginArea(buttonRect);

        UnityEngine.GUILayout.Box (gameTitle);
        if(UnityEngine.GUILayout.Button("Play Game")) 
        {
            OpenLevel("FirstLevel");
        }

        UnityEngine.GUILayout.EndArea();
    }

    void OpenLevel(string level) 
    {
        UnityEngine.Application.LoadLevel(level);
    }
}
