using System;

namespace pelteRa
{
    /// <summary>
    /// Arguments of DriveDetectorEventHandler.
    /// </summary>
    public class DriveDetectorEventArgs : EventArgs
    {
    }
}
