/// <summary>
/// Holds the player's stats through getter and setter methods, starting with 200 health, and
/// applies incoming damage. GUIHUD reads health each frame, and ApplyDamage reports a death to the
/// GameManager object.
/// </summary>
public class PlayerInfo : UnityEngine.MonoBehaviour 
{
    //Attributes
    //Max speed the player can currently move at
    private float moveSpeed;
    //Max speed the player wants to move at
    private float targetSpeed;
    private int health = 200;
    private float strength = 10;
    private float defense = 30;
    private int visionRange = 10;
    private int attackRange = 1;
    private float walkSpeed = 2.2f;
    private float runSpeed = 6;

    //Methods
    public int Health() 
    {
        return health;
    }
    public void Health(int life) 
    {
        health = life;
    }
    public float Strength() 
    {
        return strength;
    }
    public void Strength(float stren) 
    {
        strength = stren;
    }
    public float Defense() 
    {
        return defense;
    }
    public void Defense(float def) 
    {
        defense = def;
    }
    public int GetVisionThreshold() 
    {
        return visionRange;
    }
    public int GetAttackRange() 
    {
        return attackRange;
    }
    public float GetWalkSpeed() 
    {
        return walkSpeed;
    }
    public float GetRunSpeed() 
    {
        return runSpeed;
    }
    public float MoveSpeed()
    {
        return moveSpeed;
    }
    public void MoveSpeed(float speed)
    {
        moveSpeed=speed;
    }
    public float TargetSpeed
    {
        get { return targetSpeed;}
        set { targetSpeed = value;}
    }

    //Called by EnemyWeapon when the enemy's fist hits the player
    public void ApplyDamage(int amount)
    {
        // With 200 health and EnemyWeapon's 5 per hit, the fortieth hit reaches 0.
        health -= amount;
        if (health <= 0)
        {
            // Health is clamped to 0 so the HUD never shows a negative number; a later hit repeats
            // this branch, and PlayerDied only sets a flag that is already true.
            health = 0;
            UnityEngine.GameObject.Find("GameManager").GetComponent<GameManager>().PlayerDied();
        }
    }
}
