/*
 * Lobby state. On entry it rebuilds the scene, applies the current mode's look and wires the lobby
 * buttons. Starting a game moves to State_Game; leaving closes the lobby UI.
 */
using UnityEngine;
namespace StateMachine.Main
{
    class State_Lobby : IState
    {
        StateMachine StateMachine;
        UI_Lobby uiRoot;
        public IState NextState {

            get
            {
                return new State_Game();
            }
        }

        public void EnterState(StateMachine stateMachine)
        {
            this.StateMachine = stateMachine;
            uiRoot = UIManager.Instance.GetUI("UI_Lobby").GetComponent<UI_Lobby>();
            // A fresh scene and player are built here, before the mode visuals are applied to
            // them.
            Manager_Game.Instance.NewScene();

            OnUpdateScene();
            uiRoot.startGame = OnPlayGame;
            // A mode change in the lobby reapplies the visuals without rebuilding the scene.
            uiRoot.changeModel = OnUpdateScene;

        }

        void OnUpdateScene()
        {
            Manager_Game.Instance.UpdateScene();
        }

        public void EnterState(IState lastState, StateMachine stateMachine)
        {
            EnterState(stateMachine);
        }

        public void ExitState()
        {

            UIManager.Instance.CloseUI("UI_Lobby");
        }

        public void InitState()
        {
            
        }

        public void UpdateState(float deltaTime)
        {
            
        }
        private void OnPlayGame()
        {

            // Moves to State_Game, whose entry builds the session machine.
            StateMachine.ChangeState(this);
        }
    }
}
