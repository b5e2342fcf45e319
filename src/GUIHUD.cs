/// <summary>
/// Draws the in-game HUD: a box with the player's portrait and current health in the bottom-left
/// corner, and a count of remaining enemies in the top-right. Update copies health from the
/// Player-tagged object's PlayerInfo each frame, and OnGUI draws that cached value.
/// </summary>
public class GUIHUD : UnityEngine.MonoBehaviour 
{
    private PlayerInfo playerInfo;
    private int current_health;
    private bool inGame;
    public UnityEngine.Texture2D playerMugShot;
    public UnityEngine.GUISkin GUIHud;
    private GameManager gameManager;

    void Start() 
    {
        playerInfo = UnityEngine.GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerInfo>();
        current_health = playerInfo.Health();
        gameManager = UnityEngine.GameObject.Find("GameManager").GetComponent<GameManager>();
        inGame = true;
    }

    void OnGUI() 
    {
        UnityEngine.GUI.skin = GUIHud;
        UnityEngine.GUIStyle smallstyle;
        smallstyle = "OogieSmall";
        int currentEnemyNumber = gameManager.EnemiesKilled();
        // Remaining enemies are 5 minus the kills GameManager has counted, so after 2 kills it
        // reads 3.
        string enemiesRemaining = "Enemies remaining: " + (5 - currentEnemyNumber);
        string health = current_health.ToString();

        if(inGame) 
        {
            // Anchored 120 pixels above the bottom edge, so the 108-pixel-tall box sits 12 pixels
            // clear of it; the health label sits inside at x 130.
            UnityEngine.Rect hudRect = new UnityEngine.Rect (10, UnityEngine.Screen.height - 120, 270, 108);
            UnityEngine.GUI.BeginGroup(hudRect);
            UnityEngine.Rect imageRect = new UnityEngine.Rect (0, 0, 270, 108);
            UnityEngine.GUI.Box(imageRect, playerMugShot);
            UnityEngine.Rect healthRect = new UnityEngine.Rect (130, 10, 100, 100);
            UnityEngine.GUI.Label(healthRect, health);
            UnityEngine.GUI.EndGroup();

            UnityEngine.Rect enemyRect = new UnityEngine.Rect (UnityEngine.Screen.width - 220, 10, 220, 40);
            UnityEngine.GUI.BeginGroup(enemyRect);
            UnityEngine.Rect remainingEnemies = new UnityEngine.Rect (0, 0, 220, 100);
            UnityEngine.GUI.Label(remainingEnemies, enemiesRemaining, smallstyle);
            UnityEngine.GUI.EndGroup();
        }
    }

    void Update() 
    {
        current_health = playerInfo.Health();
    }
}
