namespace GunControl
{
    /// <summary>
    /// States of the Gun Control window; the status text of each is in GunControlForm.StateMessages.
    /// </summary>
    public enum FormState
    {
        /// <summary>Operation in progress.</summary>
        Phase0,
        /// <summary>Like Phase0, with Abort disabled.</summary>
        Phase1,
        /// <summary>Guns not checked.</summary>
        Phase2,
        /// <summary>Guns checked.</summary>
        Phase3,
        /// <summary>Gun armed.</summary>
        Phase4,
        /// <summary>Plug ready to be set.</summary>
        Phase5,
        /// <summary>Aborting operation.</summary>
        Phase6,
        /// <summary>Fire enabled.</summary>
        Phase7,
        /// <summary>Skipping.</summary>
        Phase8,
        /// <summary>Release armed.</summary>
        Phase9,
        /// <summary>Attach armed.</summary>
        Phase10,
        /// <summary>Release enabled.</summary>
        Phase11,
        /// <summary>Attach enabled.</summary>
        Phase12
    }
}
