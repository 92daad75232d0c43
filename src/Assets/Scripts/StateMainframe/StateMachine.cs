/*
 * Holds one current state and enters the initial one on construction. SMUpdate runs Execute, and
 * ChangeState hands the owner over, exits the old state and then enters the new one.
 */
using UnityEngine;

public class StateMachine<T>
{
        /*状态机 - 只含有2个关键element - 使用泛型增加可读性和重用性*/
        public StateBase<T> currentState { get; private set; }

        public StateMachine(T owner,StateBase<T> initialState) // 构造带有默认初始值的状态机
        {
            currentState = initialState;
            currentState.owner = owner;
            currentState.Enter();
        }

        public void ChangeState(StateBase<T> targetState) // 状态机执行状态切换
        { 
            if(targetState == null)
            {
                throw new System.Exception("Target state not defined");
            }
            // States here are shared singletons, so owner is reassigned on every switch, and
            // changing to the current state runs its Exit and then its Enter.
            targetState.owner = currentState.owner;
            currentState.Exit();
            currentState = targetState;
            targetState.Enter();
        }

        public void SMUpdate() // 状态机的循环执行
        {
            if (null != currentState) currentState.Execute();
        }
}
