/*
 * Carries an item together with whether it was added, edited or removed, for handlers of
 * list-change events.
 */
using System;

namespace GarroVex
{
    public class ManagedListEventArgs : EventArgs
    {
        public object Item;
        public enum Functions {Add, Edit, Remove};
        public Functions Function;

        public ManagedListEventArgs(object item, Functions function)
        {
            Item = item;
            Function = function;
        }
    }
}
