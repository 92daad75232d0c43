/*
 * Run state: each step aims, moves and latches attack, then goes to Attack first, or back to Idle
 * once no movement key is held.
 */
using UnityEngine;

public class PlayerRunState : StateBase<PlayerMovement>
{
    private static readonly PlayerRunState _instance = new PlayerRunState();

    public static PlayerRunState Instance => _instance;

    public override void Enter()
    {
        Debug.Log("进入RunState");
    }
    public override void Execute()
    {
        // 循环检查机制
        owner.LookAtMouse();
        owner.CheckMovementGlobal();
        owner.CheckAttack();

        // Attack takes priority, so clicking while running switches to Attack, which keeps moving
        // at half speed.
        if (owner.isAttack == true)
        {
            owner.stateMachine.ChangeState(PlayerAttackState.Instance);
        }
        else if (owner.isWalk == false)
        {
            owner.stateMachine.ChangeState(PlayerIdleState.Instance);
        }
    }
    public override void Exit()
    { 
    
    }
}
