/*
 * Carries a status type, a count and a text as event data, either filled with defaults or set from
 * constructor arguments, and every property stays writable afterwards.
 */
using System;
using WELDAZA.CSLA.Library;

namespace Jaldalin.Controls.Library
{
    public class DisplayTabControlStatusEventArgs : EventArgs
    {
        private JaldalinStatusType _Type;
        private int _Count;
        private string _Text;

        public JaldalinStatusType Type { get { return this._Type; } set { this._Type = value; } }
        public int Count { get { return this._Count; } set { this._Count = value; } }
        public string Text { get { return this._Text; } set { this._Text = value; } }
        /// <summary>
        /// Defaults are Information, a count of zero and the text "Default".
        /// </summary>
        public DisplayTabControlStatusEventArgs()
        {
            this._Type = JaldalinStatusType.Information;
            this._Count = 0;
            this._Text = "Default";
        }
        /// <summary>
        /// Stores the arguments exactly as passed, with no range or null checks.
        /// </summary>
        public DisplayTabControlStatusEventArgs(JaldalinStatusType type, int count, string text)
        {
            this._Type = type;
            this._Count = count;
            this._Text = text;
        }
    }
}
