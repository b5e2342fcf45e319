/// <summary>
/// Shows a centred game-over panel once GameManager reports a win or the player's death. Its
/// buttons reset the game state and then load either the first level or the title screen.
/// </summary>
public class GUIGameOver : UnityEngine.MonoBehaviour 
{
    private GameManager gameManager;
    private bool hasWon;
    public UnityEngine.GUISkin GUIHud;
    private UnityEngine.GUIStyle winStyle;

    void Start() 
    {
        gameManager = UnityEngine.GameObject.Find("GameManager").GetComponent<GameManager>();
    }

    void OnGUI() 
    {
        UnityEngine.GUI.skin = GUIHud;
        winStyle = "WinScreen";

        int menuHeight = 300;
        int menuWidth = 400;
        // On an 800-pixel-wide screen this gives 400 - 200 = 200, centring the 400-wide panel.
        float buttoncenterX = (UnityEngine.Screen.width * 0.5f) - (menuWidth * 0.5f);
        float buttoncenterY = (UnityEngine.Screen.height * 0.5f) - (menuHeight * 0.5f);

        if (hasWon || gameManager.PlayerDead())
        {
            UnityEngine.Rect buttonRect = new UnityEngine.Rect (buttoncenterX, 40, menuWidth, UnityEngine.Screen.height - 10);

            UnityEngine.GUILayout.BeginArea(buttonRect);

            UnityEngine.GUILayout.Box ("GAME OVER", winStyle);
            if(UnityEngine.GUILayout.Button("PlayAgain")) 
            {
            // ResetGame runs before loading because Time.timeScale is global, and a scale of 0
            // would otherwise carry into the new level.
            gameManager.ResetGame();
                UnityEngine.Application.LoadLevel("FirstLevel");
            }

            if(UnityEngine.GUILayout.Button("Title Screen")) 
            {
            gameManager.ResetGame();
                UnityEngine.Application.LoadLevel("TitleScreen");
            }
            UnityEngine.GUILayout.EndArea();
        }
        
    }
    void Update() 
    {
        hasWon = gameManager.WonGame();
    }
}
