/*
 * Three delegates: a sender-only notification, a progress refresh with value, maximum and text,
 * and a table-update handler that returns a list of strings.
 */
using System;
using System.Collections.Generic;

namespace WELDAZA.CSLA.Library
{
    public delegate void ROFstInfoEvent(object sender);
    public delegate void ROFstInfoProgressBarRefresh(int value, int max, String text);

    public delegate List<String> ROFstInfoROTableUpdateEvent(object sender, ROFstInfoROTableUpdateEventArgs args);


}
