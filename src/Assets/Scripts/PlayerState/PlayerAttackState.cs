/*
 * Attack state: entering fires the attack and halves walkspeed, and movement continues without
 * re-aiming. Once isAttack is cleared, it returns to Idle, and Exit restores the saved walkspeed.
 */
using UnityEngine;


public class PlayerAttackState : StateBase<PlayerMovement>
{
    private static readonly PlayerAttackState _instance = new PlayerAttackState();
    public static PlayerAttackState Instance => _instance;

    float wforigin;
    public override void Enter()
    {
        Debug.Log("进入AttackState");
        owner.player.StartAttack();

        // For example, 100 is saved, 50 is used during the attack, and 100 is restored in Exit.
        wforigin = owner.walkspeed;
        owner.walkspeed *= 0.5f;
        owner.isAttack = true;
    }
    public override void Execute()
    {
        owner.CheckMovementGlobal();
        // 循环判断是否动作结束
        if(owner.isAttack == false)
        {
            owner.stateMachine.ChangeState(PlayerIdleState.Instance);
        }
    }

    public override void Exit()
    {
        owner.walkspeed = wforigin;
    }
}
