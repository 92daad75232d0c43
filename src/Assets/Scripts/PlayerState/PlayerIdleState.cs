/*
 * Idle state: each step reads movement, aims at the mouse and latches the attack button, then
 * switches to Attack first, or else to Run when a movement key is held.
 */
using UnityEngine;

public class PlayerIdleState : StateBase<PlayerMovement>
{
    private static readonly PlayerIdleState _instance = new PlayerIdleState();

    public static PlayerIdleState Instance => _instance;

    private PlayerIdleState() { }

    public override void Enter()
    {
        Debug.Log("进入IdleState");
        // Clearing isAttack on entry means a held mouse button re-latches on the next step and
        // starts another attack.
        owner.isAttack = false;
    }
    public override void Execute()
    {
        // 循环检查机制
        owner.CheckMovementGlobal();
        owner.LookAtMouse();
        owner.CheckAttack();

        if (owner.isAttack == true)
        {
            owner.stateMachine.ChangeState(PlayerAttackState.Instance);
        }
        else if (owner.isWalk == true)
        {
            owner.stateMachine.ChangeState(PlayerRunState.Instance);
        }


    }
    public override void Exit()
    { 
    
    }
}
