/*
 * A monster that takes two hits whatever the damage. After the first hit it switches to a damaged
 * sprite and spawns a pooled piece that flies off; the next hit kills it. References are found by
 * tag when it is reset.
 */
using UnityEngine;
using EZObjectPools;

public class TankMonster : Monster
{
    public Sprite doubleLife, singleLife;

    private EZObjectPool tankerDeadAnimPool;

    protected override void resetRef()
    {
        var playerTarget = GameObject.FindGameObjectWithTag("Player");
        player = playerTarget.GetComponent<Samurai>();
        playerTrans = playerTarget.transform;
        rotateAnim = GetComponentInChildren<RotateAnim>();

        sparkPool = GameObject.FindGameObjectWithTag("SparkMaker").GetComponent<EZObjectPool>();
        hitDisplayer = GameObject.FindGameObjectWithTag("HitLabel").GetComponent<HitDisplayer>();

        // Pool of TankerFirstDead objects played when the first life is lost.
        tankerDeadAnimPool = GameObject.FindGameObjectWithTag("DeadAnimPool").GetComponent<EZObjectPool>();
    }

    public override void onHitted(long damage)
    {
        // Each hit removes exactly one health point and the damage value is ignored; with health
        // 2, one hit leaves 1 and a second calls dead().
        health--;
        if (health <= 0)
        {
            dead();
        }
        else if(health.Equals(1L))
        {
            sprite.sprite = singleLife;

            GameObject firstDead;
            // The spawned piece starts at the tank's position and is launched toward the player.
            tankerDeadAnimPool.TryGetNextObject(thisTrans.position, Quaternion.identity, out firstDead);
            firstDead.GetComponent<TankerFirstDead>().playDeadAnim(playerTrans);
        }
    }

    protected override void returnToPool()
    {
        // The full-health sprite is restored before pooling so reuse starts undamaged.
        sprite.sprite = doubleLife;
        base.returnToPool();
    }
}
