/*
 * Initial session state that sets up tasks and the task UI for the saved mode and then moves on to
 * Game_Play. A mode other than crazy or ordnary sets nothing up but still moves on.
 */
using UnityEngine;

namespace StateMachine.Main
{
    class Game_Init : AState
    {
        public override IState NextState {
            get
            {
                return new Game_Play();
            }
        }

        public override void ExitState()
        {
           
        }

        public override void InitState()
        {
            switch (Manager_Game.Instance.GameModel)
            {
                case GameModel.crazy://疯狂模式
                    Manager_Game.Instance.PlayCrazyGame();
                    stateMachine.root.StartGameOpenTask(true);
                    break;
                case GameModel.ordnary://普通模式
                    Manager_Game.Instance.PlayOrdnaryGame();
                    stateMachine.root.StartGameOpenTask(false);

                    break;
                default:
                    break;
            }
            // This call is accepted because StartStateMachine sets this state as current before
            // calling EnterState.
            stateMachine.ChangeState(this);
        }

        public override void UpdateState(float deltaTime)
        {
            
        }

    }
}
