/// <summary>
/// UI command contract with a CanExecute check and an Execute action.
/// </summary>
public interface ICommandUI {
    bool CanExecute();

    void Execute();
}
