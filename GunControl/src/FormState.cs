namespace GunControl
{
    /// <summary>
    /// States of the Gun Control window; the status text of each is in GunControlForm.StateMessages.
    /// </summary>
    public enum FormState
    {
        /// <summary>Operation in progress.</summary>
        OperationInProgress,
        /// <summary>Like OperationInProgress, with Abort disabled.</summary>
        OperationLocked,
        /// <summary>Guns not checked.</summary>
        GunsNotChecked,
        /// <summary>Guns checked.</summary>
        GunsChecked,
        /// <summary>Gun armed.</summary>
        GunArmed,
        /// <summary>Plug ready to be set.</summary>
        PlugArmed,
        /// <summary>Aborting operation.</summary>
        Aborting,
        /// <summary>Fire enabled.</summary>
        FireEnabled,
        /// <summary>Skipping.</summary>
        Skipping,
        /// <summary>Release armed.</summary>
        ReleaseArmed,
        /// <summary>Attach armed.</summary>
        AttachArmed,
        /// <summary>Release enabled.</summary>
        ReleaseEnabled,
        /// <summary>Attach enabled.</summary>
        AttachEnabled
    }
}
