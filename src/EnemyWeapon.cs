/// <summary>
/// Deals 5 damage to a Player-tagged collider entering this trigger, only while the root's
/// EnemyAttack reports an attack.
/// </summary>
public class EnemyWeapon : UnityEngine.MonoBehaviour 
{
    private bool isAttacking;

    void OnTriggerEnter(UnityEngine.Collider other) 
    {
        isAttacking = transform.root.GetComponent<EnemyAttack>().IsAttacking();
        if (other.gameObject.tag == "Player" && isAttacking) 
        {
            other.gameObject.BroadcastMessage("ApplyDamage", 5);
        }
    }
}
