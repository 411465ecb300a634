namespace StateMachine
{
    /// <summary>
    /// A state gets a machine on entry, optionally with the state it came from, and NexState names
    /// the successor.
    /// </summary>
    public interface IState 
    {
        IState NexState { get; }

        void EnterState(StateMachine stateMachine);

        void EnterState(IState lastState, StateMachine stateMachine);

        void UpdateState(float deltaTime);

        void ExitState();
    }
}
