/*
 * The callback takes a sender and XMLPropertiesArgs and returns a string result.
 */
using System;

namespace WELDAZA.CSLA.Library
{
    public delegate String XMLPropertiesEvent(Object sender, XMLPropertiesArgs args);
}
