/*
 * Base class for the in-game states run by GameMachine. Both EnterState overloads store the
 * machine and then call InitState. The machine must be a GameMachine, and a passed previous state
 * must be an AState, or the casts throw.
 */
using UnityEngine;

namespace StateMachine.Main
{
    public abstract class AState : IState
    {
        protected GameMachine stateMachine;
        private AState lastState;
        public abstract IState NextState { get; }
        public void EnterState(StateMachine stateMachine)
        {
            this.stateMachine =(GameMachine) stateMachine;
            InitState();
        }

        public void EnterState(IState lastState, StateMachine stateMachine)
        {
            this.lastState = (AState)lastState;
            EnterState(stateMachine);
        }

        public abstract void InitState();



        public abstract void UpdateState(float deltaTime);

        public abstract void ExitState();

        
    }
}
