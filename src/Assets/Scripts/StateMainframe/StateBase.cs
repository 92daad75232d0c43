/*
 * Base for states: StateMachine sets owner before it calls Enter, Execute and Exit.
 */
using UnityEngine;

/*状态机 - 状态基类 - 代表状态机可能的不同状态 - 但实际指向的状态由特定类型子类和状态机实现*/
public abstract class StateBase<T>
{
    public T owner;
    public abstract void Enter();
    public abstract void Execute();
    public abstract void Exit();
}
