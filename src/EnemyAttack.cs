/// <summary>
/// Starts an attack when the player is in range, then blocks new ones for attackTime seconds.
/// </summary>
public class EnemyAttack : UnityEngine.MonoBehaviour 
{
    //Time in seconds to wait before sending a new attack
    private float attackTime = 1.5f;
    private bool busy;
    private EnemyStimulus enemyStim;
    private EnemyInfo enemyInfo;

    private void Awake() 
    {
        enemyStim = GetComponent<EnemyStimulus>();
        enemyInfo = GetComponent<EnemyInfo>();
    }

    void Update() 
    {
        //A dead enemy launches no more attacks
        if(!busy && enemyInfo.Health() > 0 && CanAttackTarget())
        {
            SendMessage("EVENTEnemyPunch");
            // Set after SendMessage so this component's own EVENTEnemyPunch starts the cooldown
            // that clears it.
            busy = true;
        }
    }

    void EVENTEnemyPunch()
    {
        // Also runs for any other sender of EVENTEnemyPunch on this object, each call starting its
        // own timer.
        StartCoroutine(YieldWaitSeconds(attackTime));
    }

    private System.Collections.IEnumerator YieldWaitSeconds(float time) 
    {
        yield return new UnityEngine.WaitForSeconds(time);
        busy = false;
    }
    
    public bool CanAttackTarget() 
    {
        if(enemyStim.FindDistanceAway()<enemyInfo.GetAttackRange())
        {
            return true;
        }
        return false;
    }

    //Indicates whether attacking or not when hit by player; a dead enemy's punch hurts no more
    public bool IsAttacking() 
    {
        return busy && enemyInfo.Health() > 0;
    }
}
