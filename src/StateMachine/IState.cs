namespace StateMachine
{
    /// <summary>
    /// A state gets a machine on entry, optionally with the state it came from, and NextState names
    /// the successor.
    /// </summary>
    public interface IState 
    {
        IState NextState { get; }

        void EnterState(StateMachine stateMachine);

        void EnterState(IState lastState, StateMachine stateMachine);

        void UpdateState(float deltaTime);

        void ExitState();
    }
}
