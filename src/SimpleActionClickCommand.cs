/*
 * ICommandUI wrapper around one Action. CanExecute reports whether it is non-null, and Execute
 * calls it without checking.
 */
using System;

public class SimpleActionClickCommand : ICommandUI
{
    private readonly Action _callback;

    public SimpleActionClickCommand(Action callback)
    {
        _callback = callback;
    }

    public bool CanExecute()
    {
        return _callback != null;
    }
    public void Execute()
    {
        _callback();
    }
}
