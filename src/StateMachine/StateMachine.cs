/*
 * Minimal state machine. It keeps the current and previous states and moves forward only through
 * the current state's NextState. ChangeState acts only when the caller passes the state that is
 * current, so callbacks held by states that have already left are ignored. Each change exits the
 * old state before the new one enters.
 */
using System;
using UnityEngine;

namespace StateMachine
{
    public class StateMachine
    {
        private IState mLastState;
        private IState mCurrentState;
        public StateMachine()
        {

        }

        internal void StartStateMachine(IState startState)
        {
            if (startState != null)
            {
                // Current is set before EnterState, so the start state can call ChangeState from
                // inside its own entry.
                mCurrentState = startState;
                mCurrentState.EnterState(this);
            }
        }

        internal virtual bool ChangeState(IState fromState)
        {
            // Rejects null and any state other than the current one, using Equals, which is
            // reference equality unless a state overrides it.
            if (fromState == null || mCurrentState == null || !fromState.Equals(mCurrentState))
            {
                return false;
            }

            // NextState usually builds a new instance, so each transition enters a fresh state
            // object.
            var toState = mCurrentState.NextState;
            Debug.Log("状态由" + fromState.GetType() + "切换到" + toState.GetType());
            if (toState != null)
            {
                if (mCurrentState != null)
                {
                    mCurrentState.ExitState();
                }

                mLastState = mCurrentState;
                mCurrentState = toState;
                // The new state is already current when it enters, so it can advance again at
                // once.
                toState.EnterState(mLastState, this);
                return true;
            }
            return false;
        }

        internal virtual void Update(float deltaTime)
        {
            if (mCurrentState != null)
            {
                mCurrentState.UpdateState(deltaTime);
            }
        }

        protected void CloseMachine()
        {
            mLastState = null;
            mCurrentState = null;
        }


    }
}
