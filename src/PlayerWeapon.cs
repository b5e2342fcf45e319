/// <summary>
/// Damages the enemy on contact only while the player's punch is under way.
/// </summary>
public class PlayerWeapon : UnityEngine.MonoBehaviour 
{
    private bool isAttacking;

    void OnTriggerEnter(UnityEngine.Collider other) 
    {
        UnityEngine.GameObject player = UnityEngine.GameObject.FindWithTag("Player");
        isAttacking = player.GetComponent<ThirdPersonCharacterAttack>().isAttacking();
        if (other.gameObject.tag == "Enemy" && isAttacking) 
        {
            // Deals the player's Strength, so five punches kill an enemy of 50 health.
            other.gameObject.BroadcastMessage("ApplyDamage", (int)player.GetComponent<PlayerInfo>().Strength());
        }
    }
}
