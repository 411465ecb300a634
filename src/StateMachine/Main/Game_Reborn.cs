/*
 * Post-death state that connects the finish UI's three choices. Return home ends the session,
 * restart asks the owner for a fresh session, and revive respawns the player and goes back to
 * Game_Play. Leaving the state closes the finish UI.
 */
using UnityEngine;
namespace StateMachine.Main
{
    class Game_Reborn : AState
    {
        UI_Finish uiRoot;
        public override IState NextState {

            get
            {
                return new Game_Play();
            }
        }

        public override void ExitState()
        {
            UIManager.Instance.CloseUI("UI_Finish");
        }

        public override void InitState()
        {
            uiRoot =(UI_Finish)UIManager.Instance.GetUI("UI_Finish");
            Debug.Log("进入复活");
            uiRoot.returnHome = ReturnHome;
            uiRoot.reStart = MoreOnce;
            uiRoot.Reborn = ReturnGame;
         
        }

        public override void UpdateState(float deltaTime)
        {
            
        }
        public void ReturnHome()
        {
            stateMachine.StateOver(this);
        }
        public void MoreOnce()
        {
            stateMachine.ReStart(this);
        }
        public void ReturnGame()
        {
            // The player is respawned before the state change, so the new Game_Play's Start_Game
            // attaches the joystick to the revived player. The joystick is then reset.
            Manager_Game.Instance.ReBornPlayer();
            stateMachine.ChangeState(this);
            Joystick.Instance.Reborn();
        }
    }
}
