namespace GunControl
{
    using System;
    using System.Windows.Forms;
    using Talvevex.Communication;
    using Telerik.WinControls.UI;

    public partial class ErrorSimulatorForm : RadForm
    {
        private ErrorType errorType;
        private EventHandler<EventArgs> closedHandler;

        public ErrorSimulatorForm(EventHandler<EventArgs> onClosed)
        {
            this.InitializeComponent();
            this.FillPositions();
            this.closedHandler += onClosed;
        }

        /// <summary>
        /// Clears any simulated fault before notifying the owner, so closing never leaves the
        /// device in an error state.
        /// </summary>
        private void FormErrorGenerator_FormClosing(object sender, FormClosingEventArgs e)
        {
            AppContext.Device.ResetError();
            if (this.closedHandler != null)
            {
                this.closedHandler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Lists one more position than there are tools: "Above" the first tool, then "Below" each
        /// tool. With 3 tools the entries are Above T0, Below T0, Below T1, Below T2, so the index
        /// sent to SetError counts fault points from the top.
        /// </summary>
        private void FillPositions()
        {
            for (int toolIndex = 0; toolIndex < AppContext.Session.ActiveString.Tools.Count; toolIndex++)
            {
                if (toolIndex == 0)
                {
                    this.dropDownList.Items.Add("Above " + AppContext.Session.ActiveString[toolIndex].ToString());
                }
                this.dropDownList.Items.Add("Below " + AppContext.Session.ActiveString[toolIndex].ToString());
            }

            // With no tools the list is empty and nothing is selected.
            if (this.dropDownList.Items.Count > 0)
            {
                this.dropDownList.SelectedIndex = 0;
            }
        }

        private void toggleSwitch_ValueChanged(object sender, EventArgs e)
        {
            if (this.toggleSwitch.Value)
            {
                this.errorType = this.radioButtonOpen.IsChecked ? ErrorType.Open : ErrorType.Short;
                this.labelStatus.ForeColor = System.Drawing.Color.Red;
                this.labelStatus.Text = this.errorType + " circuit error generated!";
                AppContext.Device.SetError(this.errorType, this.dropDownList.SelectedIndex);
            }
            else
            {
                this.errorType = ErrorType.None;
                this.labelStatus.ForeColor = System.Drawing.Color.Black;
                this.labelStatus.Text = "No errors in the tool string";
                AppContext.Device.ResetError();
            }
        }

        /// <summary>
        /// Reapplies the fault with the new type or position while the switch is on; when off, this
        /// resets again.
        /// </summary>
        private void radioButton_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            this.toggleSwitch_ValueChanged(this, EventArgs.Empty);
        }

        private void dropDownList_SelectedIndexChanged(object sender, Telerik.WinControls.UI.Data.PositionChangedEventArgs e)
        {
            this.toggleSwitch_ValueChanged(this, EventArgs.Empty);
        }
    }
}
