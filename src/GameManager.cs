/// <summary>
/// Runs the round by spawning enemies one at a time in front of the player and counting the kills
/// that dying enemies report. After five kills it declares a win and freezes time; after PlayerInfo
/// reports the player's death it freezes time two seconds later. The GUI scripts read its flags and
/// counters and call ResetGame before loading another scene.
/// </summary>
public class GameManager : UnityEngine.MonoBehaviour 
{
    private int enemyCounter;
    public UnityEngine.GameObject enemyPrefab;
    public UnityEngine.GameObject enemyCreateParticles;
    public UnityEngine.GameObject player;
    private UnityEngine.Vector3 playerPosition;
    private bool hasWon;
    private bool playerDied;
    private bool gameOverStarted;
    private UnityEngine.Quaternion enemyRotation;
    private int enemiesKilled;

    void Start () 
    {
        enemyCounter = 0;
        enemiesKilled = 0;
        hasWon = false;
        playerDied = false;
        playerPosition = player.transform.position;
        enemyRotation = player.transform.rotation;
    }

    void Update() 
    {
        // enemyCounter is raised before the spawn delay, so only one spawn coroutine starts while
        // the field is empty; EnemyDestroyed drops it back to zero.
        if (enemyCounter == 0 && !hasWon) 
        {
            StartCoroutine(InstantiateEnemy(5));
        }
        // More than 4 means the fifth kill wins; a timeScale of 0 halts scaled time for the whole
        // game.
        if (enemiesKilled > 4) 
        {
            hasWon = true;
            UnityEngine.Time.timeScale = 0;
            WonGame();
        }
        else if (playerDied && !gameOverStarted) 
        {
            // Started once, so time stops 2 seconds after the death.
            gameOverStarted = true;
            StartCoroutine(GameOver(2));
        }
    }

    private System.Collections.IEnumerator InstantiateEnemy (int time) 
    {
        enemyCounter++;
        yield return new UnityEngine.WaitForSeconds(time);

        UnityEngine.Vector3 enemyPosition;
        // Each enemy appears 35 units ahead along the player's current facing, turned to the
        // player's starting rotation.
        enemyPosition=player.transform.position + player.transform.forward* 35;
        UnityEngine.Object enemy = UnityEngine.GameObject.Instantiate(enemyPrefab, enemyPosition, enemyRotation);
        enemy.name = "EnemyRenamed";
        UnityEngine.Object particle = UnityEngine.GameObject.Instantiate(enemyCreateParticles, enemyPosition, enemyRotation);

        //remove the particle effect after 2 seconds
        StartCoroutine(DestroyParticle(particle));
    }

    private System.Collections.IEnumerator DestroyParticle (UnityEngine.Object obj)
    {
        yield return new UnityEngine.WaitForSeconds(2);
        UnityEngine.Object.Destroy(obj);
    }

    public void EnemyDestroyed() 
    {
        enemyCounter--;
        enemiesKilled++;
    }

    private System.Collections.IEnumerator GameOver (int time) 
    {
        yield return new UnityEngine.WaitForSeconds(time);
        // This wait counts scaled time, which still runs at this point; afterwards the game stays
        // frozen until ResetGame restores a scale of 1.
        UnityEngine.Time.timeScale = 0;
    }

    public void ResetGame() 
    {
        enemyCounter = 0;
        hasWon = false;
        playerDied = false;
        gameOverStarted = false;
        enemiesKilled = 0;
        UnityEngine.Time.timeScale = 1;
    }

    public int EnemiesKilled() 
    {
        return enemiesKilled;
    }

    public bool WonGame() 
    {
        return hasWon;
    }

    public void PlayerDied() 
    {
        playerDied = true;
    }

    public int EnemiesLeft() 
    {
        return enemyCounter;
    }

    public bool PlayerDead() 
    {
        return playerDied;
    }
}
