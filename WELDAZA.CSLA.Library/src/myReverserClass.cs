/*
 * Provides an IComparer<int> that sorts integers in descending order, largest first.
 */
using System;
using System.Collections.Generic;

namespace WELDAZA.CSLA.Library
{
    public class myReverserClass : System.Collections.Generic.IComparer<int>
    {
        int System.Collections.Generic.IComparer<int>.Compare(int x, int y)
        {
            // Swapping operands reverses order: Compare(3, 5) is positive, so 5 sorts before 3.
            return y.CompareTo(x);
        }
    }
}
