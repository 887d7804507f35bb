//Local "Lightweight" classes

using System;
using System.Collections.Generic;
using WELDAZA.CSLA.Library;
using Jaldalin.Base.Library;

namespace WELDAZA
{
    #region Stage

    /// <summary>
    /// Holds lightweight, editable copies of stage and annotation-type records. Each type is built
    /// either from a name for a new local item, which takes a negative provisional ID, or by
    /// copying from a library info object. The list classes convert a whole library info list in
    /// one step, keeping the source order.
    /// </summary>
    public class LocalStageInfo
    {
        /// <summary>
        /// Per-class counter, separate from the one in LocalAnnotationTypeInfo, so the two types
        /// number their new items independently.
        /// </summary>
        private static int _UniqueID = 0;
        /// <summary>
        /// Every read decrements the counter before returning it, so successive reads give -1, -2,
        /// -3 and a value is never handed out twice.
        /// </summary>
        protected static int UniqueID { get { return _UniqueID = _UniqueID - 1; } }

        /// <summary>
        /// The initializer runs before either constructor body, so every instance draws a number,
        /// including those copied from a StageInfo, which then leave it unused.
        /// </summary>
        private int _MyUniqueID = UniqueID;
        public int MyUniqueID { get { return _MyUniqueID; } }
        private int _ID;
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }
        private string _Name;
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
        private int _IsApproved;
        public int IsApproved
        {
            get { return _IsApproved; }
            set { _IsApproved = value; }
        }
        private int _StageVersionCount;
        public int StageVersionCount
        {
            get { return _StageVersionCount; }
            set { _StageVersionCount = value; }
        }
        /// <summary>
        /// Creates a stage not yet stored, with no versions counted.
        /// </summary>
        public LocalStageInfo(string name, int isApproved)
        {
            // The negative number marks the stage as local; for example, the first stage created
            // this way gets ID -1.
            ID = MyUniqueID;
            Name = name;
            IsApproved = isApproved;
            StageVersionCount = 0;
        }
        public LocalStageInfo(StageInfo si)
        {
            // Copies take the stored StageID, so their IDs come from the library rather than from
            // the counter.
            ID = si.StageID;
            Name = si.Name;
            IsApproved = si.IsApproved;
            StageVersionCount = si.StageVersionCount;
        }
        /// <summary>
        /// Shows as "ID Name", for example "-1 Setup" for a new local stage.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} {1}", ID, Name);
        }
    }

    /// <summary>
    /// Wraps each StageInfo in order; an empty source gives an empty list.
    /// </summary>
    public class LocalStageInfoList : List<LocalStageInfo>
    {
        public LocalStageInfoList(StageInfoList sil)
        {
            foreach (StageInfo si in sil) this.Add(new LocalStageInfo(si));
        }

    }

    #endregion

    #region Annotation Type

    public class LocalAnnotationTypeInfo
    {
        private static int _UniqueID = 0;
        protected static int UniqueID { get { return _UniqueID = _UniqueID - 1; } }

        private int _MyUniqueID = UniqueID;
        public int MyUniqueID { get { return _MyUniqueID; } }
        private int _TypeID;
        public int TypeID
        {
            get { return _TypeID; }
            set { _TypeID = value; }
        }
        private string _Name;
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
        private int _PrntLoc;
        public int PrntLoc
        {
            get { return _PrntLoc; }
            set { _PrntLoc = value; }
        }
        private int _AnnotationTypeAnnotationCount;
        public int AnnotationTypeAnnotationCount
        {
            get { return _AnnotationTypeAnnotationCount; }
            set { _AnnotationTypeAnnotationCount = value; }
        }
        /// <summary>
        /// The printable-text position starts at 0 for a new local type.
        /// </summary>
        public LocalAnnotationTypeInfo(string name)
        {
            TypeID = MyUniqueID;
            Name = name;
            PrntLoc = 0;
            AnnotationTypeAnnotationCount = 0;
        }
        public LocalAnnotationTypeInfo(AnnotationTypeInfo ai)
        {
            TypeID = ai.TypeID;
            Name = ai.Name;
            AnnotationTypeConfig at = new AnnotationTypeConfig(ai);
            if (at != null)
            {
                // The print location is read through an AnnotationTypeConfig built from the same
                // info object.
                PrntLoc = at.PrintableText_XLocation;
            }
            AnnotationTypeAnnotationCount = ai.AnnotationTypeAnnotationCount;
        }
        public override string ToString()
        {
            return string.Format("{0} {1}", TypeID, Name);
        }
    }

    /// <summary>
    /// Builds one local copy per AnnotationTypeInfo, in the source order.
    /// </summary>
    public class LocalAnnotationTypeInfoList : List<LocalAnnotationTypeInfo>
    {
        public LocalAnnotationTypeInfoList(AnnotationTypeInfoList ail)
        {
            foreach (AnnotationTypeInfo ai in ail) this.Add(new LocalAnnotationTypeInfo(ai));
        }

    }

    #endregion
}
