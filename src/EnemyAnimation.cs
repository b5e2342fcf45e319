/// <summary>
/// Drives an enemy's legacy Animation component. Start gives each named clip a layer and wrap mode.
/// Update picks run, walk or idle from the speed stored in EnemyInfo. Message handlers play attack,
/// hit and death on higher layers, which override the movement layers.
/// </summary>
public class EnemyAnimation : UnityEngine.MonoBehaviour
{
    private EnemyInfo enemyInfo;
    private float moveSpeed;
    public  float runSpeedScale = 1.0f;
    public  float walkSpeedScale = 1.0f;

    void Awake ()
    {
        enemyInfo = GetComponent<EnemyInfo>();
    }

    void Start()
    {
        animation.wrapMode = UnityEngine.WrapMode.Loop;

        animation["run"].layer = -1;
        animation["walk"].layer = -1;

        animation["idle"].layer = -2;
        // SyncLayer keeps run and walk on layer -1 in step so their cycles line up while
        // cross-fading; idle sits below on -2 and shows once both fade out.
        animation.SyncLayer(-1);

        animation["hit"].layer = 8;
        animation["hit"].wrapMode = UnityEngine.WrapMode.Once;

        animation["jump"].layer = 10;
        animation["jump"].wrapMode = UnityEngine.WrapMode.ClampForever;

        animation["fall"].layer = 10;
        animation["fall"].wrapMode = UnityEngine.WrapMode.Loop;

        animation["death"].layer = 10;
        animation["death"].wrapMode = UnityEngine.WrapMode.ClampForever;

        animation["land"].layer = 10;
        animation["land"].wrapMode = UnityEngine.WrapMode.Once;

        UnityEngine.AnimationState attack = animation["attack"];
        attack.speed = 1.3f;
        attack.layer = 9;
        // Additive blending on layer 9 lets the punch play over whatever movement clip runs
        // beneath it.
        attack.blendMode = UnityEngine.AnimationBlendMode.Additive;
        attack.wrapMode = UnityEngine.WrapMode.Once;

        animation.Stop();
        animation.Play("idle");
    }

    void Update()
    {
        moveSpeed = enemyInfo.MoveSpeed();
        // With runSpeed 6 the run threshold is 5, so a speed of 5.5 runs, 2.2 walks and 0.4 falls
        // through to idle.
        if (moveSpeed > enemyInfo.GetRunSpeed() - 1) 
        {
            animation.CrossFade("run");
            animation.Blend("land", 0.0f);
        } 
        else if (moveSpeed > 0.5)
        {
            animation.CrossFade("walk");
            animation.Blend("land", 0.0f);
        } 
        else 
        {
            animation.Blend("walk", 0.0f, 0.3f);
            animation.Blend("run", 0.0f, 0.3f);
        }
        
        animation["run"].normalizedSpeed = runSpeedScale;
        animation["walk"].normalizedSpeed = walkSpeedScale;
    }

    //Called by the enemy controller
    public void DidLand ()
    {
        animation.Play("land");
    }

    //Called by the enemy controller
    public void DidButtStomp ()
    {
        animation.CrossFadeQueued("land", 0.2f);
    }

    //Called by event
    void EVENTEnemyPunch() 
    {
        animation.Play("attack");
    }

    //Called by event
    void EVENTEnemyDie() 
    {
        animation.Play("death");
    }

    //Called by event
    void EVENTEnemyHit() 
    {
        animation.Play("hit");
    }
}
