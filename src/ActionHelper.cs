/*
 * Lets a plain Action be added to a button's click event; each call adds one more listener.
 */
using System;
using UnityEngine.UI;

namespace ETHotfix
{
    public static class ActionHelper
    {
        public static void Add(this Button.ButtonClickedEvent buttonClickedEvent, Action action)
        {
            buttonClickedEvent.AddListener(() => { action(); });
        }
    }
}
