/*
 * Active play state. On entry it shows the game UI, starts music, installs the loss and
 * return-home callbacks on Manager_Game and enables player control. On exit it hides the UI and
 * stops all sound. A loss moves the session to Game_Reborn.
 */
using UnityEngine;
namespace StateMachine.Main
{
    class Game_Play : AState
    {
        public override IState NextState {

            get
            {
                return new Game_Reborn();
            }
        }

        public override void ExitState()
        {
            stateMachine.root.gameObject.SetActive(false);
            Manager_Sound.Instance.StopAllSound();
        }

        public override void InitState()
        {
            stateMachine.root.gameObject.SetActive(true);
            Manager_Sound.Instance.PlayOrdnaryMusic();
            Debug.Log("StartGame");
            // gameOver is one-shot, so every entry into this state installs it again, including
            // the entry after a revive.
            Manager_Game.Instance.gameOver = ReBornGame;
            Manager_Game.Instance.gameOver2 = ReturnHome;
            Manager_Game.Instance.Start_Game();
        }

        public override void UpdateState(float deltaTime)
        {
           
        }

        private void ReBornGame()
        {
            // Valid only while this instance is still the current state; ChangeState ignores it
            // otherwise.
            stateMachine.ChangeState(this);
        }
        private void ReturnHome()
        {
            stateMachine.StateOver(this);
        }
    }
}
