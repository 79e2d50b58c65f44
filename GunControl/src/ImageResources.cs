/*
 * Exposes two bitmaps from the embedded "ImageResources" resource set through one ResourceManager,
 * which is created on first use and then shared by both properties.
 */
using System.Drawing;
using System.Resources;

/// <summary>
///   A strongly-typed resource class for the images in ImageResources.resx.
/// </summary>
internal class ImageResources {

    private static ResourceManager resourceMan;

    internal static ResourceManager ResourceManager {
        get {
            if (object.ReferenceEquals(resourceMan, null)) {
                resourceMan = new ResourceManager("ImageResources", typeof(ImageResources).Assembly);
            }
            return resourceMan;
        }
    }

    internal static Bitmap FirmwareIcon {
        // Each read asks the manager again and casts the result, so a name absent from the set
        // yields null.
        get { return ((Bitmap)(ResourceManager.GetObject("FirmwareIcon"))); }
    }

    internal static Bitmap plugicon {
        get { return ((Bitmap)(ResourceManager.GetObject("plugicon"))); }
    }
}
