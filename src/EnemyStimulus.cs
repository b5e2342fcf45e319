/// <summary>
/// Moves the enemy toward the player when it is within vision range, stops it inside attack range,
/// and applies damage to it.
/// </summary>
public class EnemyStimulus : UnityEngine.MonoBehaviour 
{
    private UnityEngine.Transform playerTransform;
    public  float gravity = 20;

    private EnemyInfo enemyInfo;
    private UnityEngine.CharacterController characterController;

    //Target speed the enemy is wanting to move at, usually walkSpeed, 0, or runSpeed
    private float targetSpeed;
    //Actual current speed of the enemy
    private float moveSpeed;
    private float attackRange;
    private float walkSpeed;

    private float verticalSpeed;

    void Start ()
    {
        //Setup references
        if (playerTransform == null && UnityEngine.GameObject.FindWithTag("Player")) 
        {
            playerTransform = UnityEngine.GameObject.FindWithTag("Player").transform;
        }
        //establish references to infos
        enemyInfo = GetComponent<EnemyInfo>();
        // Speeds and range are copied once here, so later changes in EnemyInfo are not picked up.
        targetSpeed = enemyInfo.TargetSpeed;
        moveSpeed = enemyInfo.MoveSpeed();
        attackRange = enemyInfo.GetAttackRange();
        walkSpeed = enemyInfo.GetWalkSpeed();

        characterController = GetComponent<UnityEngine.CharacterController>();
    }

    void Update() 
    {
        // Publishes the speed from the previous frame before this frame's update.
        enemyInfo.MoveSpeed(moveSpeed);
        // Once health reaches 0, movement stops and the last published speed is kept.
        if (enemyInfo.Health() > 0) 
        {
            //make sure the player still exists
            if (playerTransform == null)
                return;

            ApplyGravity();

            if (!CanSeeTarget()) 
            {
                targetSpeed = 0; // can't see target, stahp moving
                //Decelerate quickly to a stop
                moveSpeed = UnityEngine.Mathf.Lerp(moveSpeed, targetSpeed, 500.0f);
            } 
            else if (FindDistanceAway() < attackRange) 
            {
                targetSpeed = 0; // in attack range, stop moving
                moveSpeed=0;
            } 
            else 
            {
                // Chases only between attack range and vision range, e.g. 1.4 to 10 units.
                MoveTowards(playerTransform.position);
            }
        }
    }
    

    void MoveTowards(UnityEngine.Vector3 position) 
    {
        //calculate travel speed using vector calculation
        UnityEngine.Vector3 playerPos = playerTransform.position;
        
        //calculates vector direction using position
        UnityEngine.Quaternion lookRotation = UnityEngine.Quaternion.LookRotation(playerPos - transform.position, UnityEngine.Vector3.up);
        
        //equalizes so that navMesh does not have to be enabled.
        lookRotation.z = 0f;
        // Zeroing x and z of the quaternion without normalizing keeps roughly yaw only; Slerp then
        // turns toward it at a rate set by deltaTime times 2.
        lookRotation.x = 0f;

        //updates rotation using new direction vector
        transform.rotation = UnityEngine.Quaternion.Slerp(transform.rotation, lookRotation, UnityEngine.Time.deltaTime * 2);

        //Movement section

        //Determine how much weight forward has on orientation, calculat the direction

        UnityEngine.Vector3 direction = position - transform.position;
        // Flattened so a height difference does not change the forward weighting.
        direction.y = 0;

        UnityEngine.Vector3 forward = transform.TransformDirection(UnityEngine.Vector3.forward);
        float projection = UnityEngine.Vector3.Dot(forward, direction.normalized);
        // Facing away from the player gives 0, so the enemy turns in place before it walks
        // forward.
        projection = UnityEngine.Mathf.Clamp01(projection);

        direction = forward * walkSpeed * projection;

        //Move towards the target by using simple move
        GetComponent<UnityEngine.CharacterController>().SimpleMove(direction);

        //Speed at which enemy moves towards the player
        targetSpeed = walkSpeed;
        //Accelerate quickly to walkSpeed
        moveSpeed = UnityEngine.Mathf.Lerp(moveSpeed, targetSpeed, 500.0f);
    }

    bool CanSeeTarget()
    {
        if(FindDistanceAway()<enemyInfo.GetVisionThreshold()) 
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Needs playerTransform set; Update returns early when it is null, but other callers do not.
    /// </summary>
    public float FindDistanceAway()
    {
        return UnityEngine.Vector3.Distance (transform.position, playerTransform.position);
    }

    void ApplyGravity() 
    {
        if(characterController.isGrounded) 
        {
            verticalSpeed -= gravity * UnityEngine.Time.deltaTime;
        }
    }

    public void ApplyDamage(int amount) 
    {
        //A dead enemy takes no more hits, so it dies and is removed once
        if (enemyInfo.Health() <= 0)
            return;
        //Create placeholder to check if object death is needed and health total
        int remainingHealth = enemyInfo.Health() - amount;
        enemyInfo.Health(remainingHealth);
        if (remainingHealth>0) 
        {
            SendMessage("EVENTEnemyHit");
            // Returns early, so the debug log only runs when the enemy dies.
            return;
        } 
        else if (enemyInfo.Health() <= 0) 
        {
            enemyInfo.Health(0);
            SendMessage("EVENTEnemyDie");
            StartCoroutine(RemoveEnemy());
        }

        //debugging portion
        UnityEngine.Debug.Log ("Enemy Health= "+enemyInfo.Health());
    }

    private System.Collections.IEnumerator RemoveEnemy () 
    {
        yield return new UnityEngine.WaitForSeconds(2.0f);
        UnityEngine.Object.Destroy (gameObject);

        // Decrements the live count so GameManager spawns the next enemy.
        UnityEngine.GameObject.Find("GameManager").GetComponent<GameManager>().EnemyDestroyed();
    }
}
