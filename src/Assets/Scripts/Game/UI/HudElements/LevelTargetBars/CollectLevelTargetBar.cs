/*
 * Moves a list of CollectItemView objects under this bar and spaces them out horizontally in local
 * coordinates. Each item keeps its previous world y and z, which are reused as its local values.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

namespace Assets.Scripts.Game.UI.HudElements.LevelTargetBars
{
    class CollectLevelTargetBar : LevelTargetBar
    {
        #region Constants

        private const int ItemsStartPosition = -100;
        private const int ItemsPositionDelta = 70;
        private const int BarSize = 300;

        #endregion

        #region Functions

        public void AddCollectItems(List<CollectItemView> collectItemsViews)
        {
            // The free width, 300 minus 70 per item, is shared across count + 1 gaps and clamped
            // at zero. Example: 3 items give (300 - 210) / 4 = 22 with integer division; 5 items
            // give 0. An empty list skips the loop.
            var startOffset = Math.Max((BarSize - ItemsPositionDelta * collectItemsViews.Count) / (collectItemsViews.Count + 1), 0);
            for (var i = 0; i < collectItemsViews.Count; i++)
            {
                // The world position is read before reparenting; only its y and z are used below.
                var position = collectItemsViews[i].transform.position;
                collectItemsViews[i].transform.parent = transform;
                collectItemsViews[i].transform.localPosition = Vector3.zero;
                // Resets local rotation and scale so the parent's transform sets the item's look;
                // the zero localPosition set just before is overwritten below.
                collectItemsViews[i].transform.localRotation = Quaternion.identity;
                collectItemsViews[i].transform.localScale = Vector3.one;
                // Item i gets x = -100 + 70i + gap * (i + 1); with 3 items and a gap of 22 that
                // gives -78, 14 and 106.
                collectItemsViews[i].transform.localPosition = new Vector3(ItemsStartPosition + i * ItemsPositionDelta + startOffset * (i+1), position.y, position.z);
            }
        }

        #endregion
    }
}
