/*
 * Delegate signature for events raised with DriveDetectorEventArgs from a sender.
 */
using System;

namespace pelteRa
{
    public delegate void DriveDetectorEventHandler(Object sender, DriveDetectorEventArgs e);   
    
}
