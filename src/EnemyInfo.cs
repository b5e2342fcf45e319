/// <summary>
/// Holds one enemy's stats behind paired getter and setter methods: health starts at 50, strength
/// 10, defense 30, vision range 10, attack range 1.4, walk speed 2.2 and run speed 6. EnemyStimulus
/// writes its current move speed here each frame and reads the ranges and walk speed.
/// EnemyAnimation reads move speed and run speed to pick a clip. EnemyAttack and EnemyStimulus act
/// only while health is above zero. The setters store any value as given.
/// </summary>
public class EnemyInfo : UnityEngine.MonoBehaviour 
{
    //Attributes
    //Max speed the enemy can currently move at
    private float moveSpeed;
    //Max speed the enemy wants to move at
    private float targetSpeed;
    private int health = 50; //quite weak for evaluation purposes
    private float strength = 10;
    private float defense = 30;
    private int visionRange = 10;
    private float attackRange = 1.4f;
    private float walkSpeed = 2.2f;
    private float runSpeed = 6;
    private string instanceName = "";

    //Methods
    public string Name() 
    {
        return instanceName;
    }
    public void Name(string name) 
    {
        instanceName = name;
    }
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
    public float TargetSpeed 
    {
        get { return targetSpeed;}
        set { targetSpeed = value;}
    }
    public int GetVisionThreshold() 
    {
        return visionRange;
    }
    public float GetAttackRange() 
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
}
