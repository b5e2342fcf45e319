/*
 * Starts a player punch on Fire1 and blocks another for one second, exposing the busy flag as
 * isAttacking.
 */
using System.Collections;

public class ThirdPersonCharacterAttack : UnityEngine.MonoBehaviour 
{
    float attackTime = 1.0f;
    private bool busy;

    void Update() 
    {
        if(!busy && UnityEngine.Input.GetButtonDown ("Fire1")) 
        {
            UnityEngine.Debug.Log("Input pressed");
            // SendMessage also reaches this object's own EVENTPunch, which starts the timer that
            // clears busy after attackTime.
            SendMessage("EVENTPunch");
            busy=true;
        }
    }

    void EVENTPunch() 
    {
        StartCoroutine(YieldWaitSeconds(attackTime));
    }

    private System.Collections.IEnumerator YieldWaitSeconds(float time) 
    {
        yield return new UnityEngine.WaitForSeconds(time);
        busy = false;
    }

    public bool isAttacking() 
    {
        return busy;
    }

    public float AttackTime() 
    {
        return attackTime;
    }

}
