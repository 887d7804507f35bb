using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections;

namespace WELDAZA.CSLA.Library
{
    //
    //NOTE: this interface is declared here instead of 
    // with all the other interfaces in VETreeView so we can specify the ExpandableObjectConverter as a Type Converter
    // instead of TypeConverterAttribute needing to be part of 
    //the IVEDrillDownReadOnly  to prevent auto genartion of code (i.e. GenGeneratedComm.cs)
    //and add way to many using statments to many of the cs files
    //
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public interface IVEDrillDownReadOnly
    {
        /// <summary>
        /// Implemented by tree nodes so a property grid can expand them through
        /// ExpandableObjectConverter.
        /// </summary>
        IList GetChildren();
        bool HasChildren { get; }
        IVEDrillDownReadOnly ActiveParent { get; }
        /// <summary>
        /// ActiveFormat can come from an ancestor, while LocalFormat holds only the format set on
        /// this node.
        /// </summary>
        FormatInfo ActiveFormat { get; }
        FormatInfo LocalFormat { get; }
        string SearchDVPath { get; }
        string SearchPath { get; }
        string ToString();
        ConfigDynamicTypeDescriptor MyConfig { get; }
        /// <summary>
        /// At most one of the Is flags would be expected true for a node type.
        /// </summary>
        bool IsFolder { get; }
        bool IsDocVersion { get; }
        bool IsProcedure { get; }
        bool IsSection { get; }
        bool IsStep { get; }
    }

}
