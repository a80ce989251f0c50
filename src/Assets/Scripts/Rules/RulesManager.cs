/*
 * Singleton that holds one rules page per piece and a current index that starts at 0. The paging
 * calls move the index within bounds, raise ChangeCurrentPosition only when it actually moves,
 * update the previous and next button sprites, and return the page now shown. Init must run first,
 * while the scene holds objects named BtnPrevious and BtnNext.
 */
using Assets.scripts.Constants;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Rules
{
    public class RulesManager : Singleton<RulesManager>
    {
        public event Action ChangeCurrentPosition;

        private int _currentPosition;

        private Dictionary<GameRulesType, RulesData> _dataRules;
        private UISprite BtnPrevious;
        private UISprite BtnNext;

        public override void Init()
        {
            base.Init();

            _dataRules = new Dictionary<GameRulesType, RulesData>
            {
                {GameRulesType.Pawn, new RulesData(GameRulesType.Pawn)},
                {GameRulesType.Knight, new RulesData(GameRulesType.Knight)},
                {GameRulesType.Rook, new RulesData(GameRulesType.Rook)},
                {GameRulesType.Bishop, new RulesData(GameRulesType.Bishop)},
                {GameRulesType.Queen, new RulesData(GameRulesType.Queen)},
                {GameRulesType.King, new RulesData(GameRulesType.King)}
            };

            // GameObject.Find returns null when no active object has the name, and GetComponent on
            // that null then throws.
            BtnPrevious = GameObject.Find("BtnPrevious").GetComponent<UISprite>();
            BtnNext = GameObject.Find("BtnNext").GetComponent<UISprite>();
        }

        public RulesData GetNextRules()
        {
            // At the last page (index 5) the index stays put and no event fires, but the buttons
            // are still refreshed and the same page is returned.
            if (_currentPosition < _dataRules.Count - 1)
            {
                _currentPosition++;
                // The event fires before the buttons update, but after the index changes, so
                // handlers reading GetCurrentPosition see the new value.
                OnChangeCurrentPosition();
            }

            BtnNext.enabled = _currentPosition < (_dataRules.Count - 1);
            BtnPrevious.enabled = _currentPosition > 0;

            // The index is cast to GameRulesType, so the lookup works only when the enum member
            // with that numeric value is one of the six keys.
            return _dataRules[(GameRulesType) _currentPosition];
        }

        public RulesData GetPreviousRules()
        {
            if (_currentPosition > 0)
            {
                _currentPosition--;
                OnChangeCurrentPosition();
            }

            // For example, from position 1 a previous call moves to 0, which disables BtnPrevious
            // and enables BtnNext.
            BtnNext.enabled = _currentPosition < (_dataRules.Count - 1);
            BtnPrevious.enabled = _currentPosition > 0;

            return _dataRules[(GameRulesType) _currentPosition];
        }

        public RulesData GetCurrentRulesData()
        {
            return _dataRules[(GameRulesType) _currentPosition];
        }

        public int GetCurrentPosition()
        {
            return _currentPosition;
        }

        private void OnChangeCurrentPosition()
        {
            Action action = ChangeCurrentPosition;
            if(action != null)
                action();
        }
    }
}
