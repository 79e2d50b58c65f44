namespace GunControl
{
    using System;

    /// <summary>
    /// Carries a single string as an event's payload; null is stored unchanged.
    /// </summary>
    public class TextEventArgs : EventArgs
    {
        private string _text;
        
        public TextEventArgs(string text)
        {
            this.Text = text;
        }
        
        public string Text
        {
            get { return _text; }
            // Only this class can set the text, so it stays fixed after construction.
            private set { _text = value; }
        }
    }
}
