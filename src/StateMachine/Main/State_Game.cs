/*
 * Outer state for a game in progress. On entry it builds a GameMachine, which runs the session
 * states at once, and it forwards updates to that machine. A restart exits the current session
 * state, rebuilds the scene and creates a new GameMachine. Return home exits the session state and
 * moves the outer machine to State_Lobby. On exit it resets the game UI and asks Game Center to
 * sync the best score for the current mode.
 */
using UnityEngine;
namespace StateMachine.Main
{
    class State_Game : IState
    {
        UI_Game uiRoot;
        StateMachine StateMachine;
        GameMachine gameMachine;
        public IState NextState {

            get
            {
                return new State_Lobby();
            }
        }

        public void EnterState(StateMachine stateMachine)
        {
            uiRoot = (UI_Game)UIManager.Instance.GetUI("UI_Game");
            this.StateMachine = stateMachine;
            gameMachine = new GameMachine(uiRoot,ReturnLobby, ReStartGame);

        }

        private void ReStartGame(AState nowState)
        {
            // The old session state is exited by hand, because replacing the GameMachine does not
            // exit it.
            nowState.ExitState();
            Manager_Game.Instance.NewScene();
            gameMachine = new GameMachine(uiRoot, ReturnLobby, ReStartGame);
        }

        public void EnterState(IState lastState, StateMachine stateMachine)
        {
            EnterState(stateMachine);
        }

        public void ExitState()
        {
            uiRoot.ResetUIGame();
            GameCenterManager.Instance.SetGameCenterInitCallBack(UpdateScoreBack);
        }

        private void UpdateScoreBack(bool signed)
        {
            if (signed)
            {
                // The leaderboard entry is chosen by the mode's int value, so board order must
                // match the GameModel values.
                int BestScore = (int)GameCenterManager.Instance.boardInfos[(int)GameSave.Instance().GameModel].localScore;

                // A remote score equal to or higher than the local best is adopted. Otherwise the
                // higher local best is uploaded to the mode's leaderboard.
                if (BestScore >= GameSave.Instance().Best)
                {


                    Debug.Log("下载成功");
                    GameSave.Instance().Best = BestScore;
                }
                else
                {

                    GameCenterManager.Instance.ReportScore(GameSave.Instance().Best, GameCenterManager.Instance.LeaderboardId[(int)GameSave.Instance().GameModel], ReportCallBack);
                }
            }
        }

        private void ReportCallBack(bool success)
        {
            if (success)
            {
                Debug.Log("上传分数成功");
            }
        }

        public void InitState()
        {
            
        }

        public void UpdateState(float deltaTime)
        {
            gameMachine.Update(deltaTime);
        }
        private void ReturnLobby(AState nowState)
        {
            // The session state is exited first, then the outer machine calls this state's
            // ExitState and enters State_Lobby.
            nowState.ExitState();
            StateMachine.ChangeState(this);
        }
    }
}
