/*
 * Gives typed access to the bitmaps stored under the GunControl.ButtonImages resource name. Every
 * property looks up one named object through a single shared ResourceManager and casts it to
 * Bitmap, and the manager itself is created on first use and then reused.
 */
namespace GunControl {
    using System.Drawing;
    using System.Resources;

    /// <summary>
    ///   A strongly-typed resource class for the button images in ButtonImages.resx.
    /// </summary>
    internal class ButtonImages {

        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager {
            get {
                // The manager is built only on the first access and kept in resourceMan for all
                // later lookups.
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new ResourceManager("GunControl.ButtonImages", typeof(ButtonImages).Assembly);
                }
                return resourceMan;
            }
        }

        internal static Bitmap circle_green {
            // If no resource has this name, GetObject returns null and the property returns null;
            // the same holds for every getter below.
            get { return ((Bitmap)(ResourceManager.GetObject("circle_green"))); }
        }

        internal static Bitmap circle_red {
            get { return ((Bitmap)(ResourceManager.GetObject("circle_red"))); }
        }

        internal static Bitmap Fail {
            get { return ((Bitmap)(ResourceManager.GetObject("Fail"))); }
        }

        internal static Bitmap Pass {
            get { return ((Bitmap)(ResourceManager.GetObject("Pass"))); }
        }

        internal static Bitmap SPS_Bootloader {
            get { return ((Bitmap)(ResourceManager.GetObject("SPS_Bootloader"))); }
        }

        internal static Bitmap Start {
            get { return ((Bitmap)(ResourceManager.GetObject("Start"))); }
        }

        internal static Bitmap Stop {
            get { return ((Bitmap)(ResourceManager.GetObject("Stop"))); }
        }

        internal static Bitmap talvevex_titan_logo {
            get { return ((Bitmap)(ResourceManager.GetObject("talvevex_titan_logo"))); }
        }
    }
}
