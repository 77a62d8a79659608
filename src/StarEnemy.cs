/*
 * Enemy that adds no behavior beyond EnemyBase's click damage and shop pause.
 */
using UnityEngine;

public class StarEnemy : EnemyBase
{
    void Start()
    {
        base.Start();
    }

    protected override void Update()
    {
        base.Update();
        if (activeState == false)
        {
            return;
        }
    }
}
