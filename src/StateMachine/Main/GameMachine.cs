/*
 * Nested state machine for one play session. Construction enters Game_Init at once, and that state
 * moves straight on to Game_Play. StateOver and ReStart pass the current state to callbacks from
 * the owner. Each callback is dropped after its first use, so a session can end or restart only
 * once.
 */
using UnityEngine;
namespace StateMachine.Main
{
    public class GameMachine :StateMachine
    {
        internal UI_Game root;
        GameEvent<AState> onStateOver;
        GameEvent<AState> oneMore;
        public GameMachine(UI_Game gameRoot,GameEvent<AState>onStateOverCall, GameEvent<AState> reStart)
        {
            root = gameRoot;
            oneMore = reStart;
            onStateOver = onStateOverCall;
            
            // Runs synchronously: Game_Init.InitState advances to Game_Play before the constructor
            // returns.
            StartStateMachine(new Game_Init());
        }

        internal void StateOver(AState nowState)
        {
            if(onStateOver!=null)
            {
      
                onStateOver(nowState);
                // Cleared after firing so a repeated request is ignored.
                onStateOver = null;
            }
        }

        internal void ReStart(AState nowState)
        {
            if(oneMore!=null)
            {
                oneMore(nowState);
                oneMore = null;
            }
        }
    }
}
