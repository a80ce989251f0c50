/// <summary>
/// Command with two execution checks, a general one and a level one, plus Execute.
/// </summary>
public interface ICommandMap {
    bool CanExecute();

    bool CanExecuteLevel();

    void Execute();
}
