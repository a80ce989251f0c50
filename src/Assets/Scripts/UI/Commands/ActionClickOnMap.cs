/*
 * Command holding either a parameterless callback or a level callback with a fixed level number,
 * depending on the constructor used. Execute runs whichever one is set. CanExecute reports only
 * the parameterless form, so a level-form command returns false there yet still runs in Execute.
 */
using System;

namespace Assets.Scripts.UI.Commands
{
    public class ActionClickOnMap : ICommandMap, ICommandUI
    {
        private readonly Action _callback;
        private readonly Action<int> _callbackLevel;
        private readonly int _level;

        public ActionClickOnMap(Action callback)
        {
            _callback = callback;
        }

        public ActionClickOnMap(Action<int> callbackLevel, int level)
        {
            _callbackLevel = callbackLevel;
            _level = level;
        }

        public bool CanExecute()
        {
            return _callback != null;
        }

        public bool CanExecuteLevel()
        {
            return _callbackLevel != null;
        }

        public void Execute()
        {
            if (CanExecute())
                _callback();
            if (CanExecuteLevel())
                _callbackLevel(_level);
        }
    }
}
