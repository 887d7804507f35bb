/*
 * Builds tab-separated text reports from per-type counters that each listed library type exposes
 * as the static members CountCreated, CountNotDisposed and CountNotFinalized. Usage and UsageAll
 * each walk a fixed list of types in the same order. For each type they read its counters and pass
 * them, with the type named as an explicit generic argument, to an overload of the private Counts
 * helper. That helper returns either one finished row or an empty string, and the row label comes
 * from typeof(T).Name. Two public static flags, SaveStack and RestoreCache, are held here as
 * process-wide settings that any code can read or change.
 */
using System;
using System.Collections.Generic;
using System.Text;
using WELDAZA.CSLA.Library;

namespace WELDAZA.CSLA.Library
{
    /// <summary>
    /// Static, so it has no instances. Everything is reached through the class name, and the two
    /// report properties keep no state of their own between reads.
    /// </summary>
    public static class CSLACache
    {
        /// <summary>
        /// Plain public static field that starts as false. Because it is a mutable field rather
        /// than a property, any code in the process can assign it, and every later reader sees the
        /// new value without any notification.
        /// </summary>
        public static bool SaveStack = false;
        /// <summary>
        /// Starts as true when the type is initialized. Like SaveStack it is one shared value for
        /// the whole process, so assigning it in one place changes it for every caller that reads
        /// it afterwards.
        /// </summary>
        public static bool RestoreCache = true;

        /// <summary>
        /// Reports CountNotDisposed and CountNotFinalized under a two-title header, with one row
        /// for each type where at least one of the two values is nonzero. A type whose counters
        /// both read zero adds nothing, so when every listed type reads zero the result is the
        /// header line alone. Rows appear in the order of the calls below; nothing sorts them.
        /// </summary>
        public static string Usage
        {
            // Recomputed on every read, with nothing cached, so two reads a moment apart can
            // differ. Each read costs one pair of counter reads and at most one short string per
            // listed type.
            get
            {
                // One local builder collects all rows, so each read builds its own text. Each
                // Counts call returns either a finished line ending in CR LF or an empty string.
                // Appending an empty string leaves the builder unchanged, which is how types with
                // zero counts drop out.
                StringBuilder sb = new StringBuilder();
                // The header has titles only for the two numeric columns. Each row starts with the
                // type name, so a row has three tab-separated fields while the header has two.
                // Anything that parses this text must allow for that offset. The line ends in a
                // literal CR LF, not the platform newline.
                sb.Append("'Not Disposed'\t'Not Finalized'\r\n");
                // Worked example: if Annotation.CountNotDisposed is 3 and
                // Annotation.CountNotFinalized is 5, the two-int overload returns Annotation, a
                // tab, 3, a tab, 5 and CR LF. If both are 0 it returns an empty string, and no
                // Annotation row appears at all.
                sb.Append(Counts<Annotation>
                    (Annotation.CountNotDisposed, Annotation.CountNotFinalized));
                // T cannot be inferred from two int arguments, so every call names the type
                // explicitly. The type argument only supplies the row label. If a line names one
                // type in angle brackets but reads another type's counters, the numbers print
                // under the wrong name and nothing reports an error.
                sb.Append(Counts<AnnotationAudit>
                    (AnnotationAudit.CountNotDisposed, AnnotationAudit.CountNotFinalized));
                // Arguments are evaluated left to right, so CountNotDisposed is read before
                // CountNotFinalized for the same type. If other threads change counters in
                // between, one row can pair values from slightly different moments. Rows for
                // different types are read at different moments too.
                sb.Append(Counts<AnnotationAuditInfo>
                    (AnnotationAuditInfo.CountNotDisposed, AnnotationAuditInfo.CountNotFinalized));
                // A row still appears when only one counter is nonzero, because the helper skips a
                // row only when both are zero. Example: CountNotDisposed 0 and CountNotFinalized 2
                // give the type name, a tab, 0, a tab, 2.
                sb.Append(Counts<AnnotationAuditInfoList>
                    (AnnotationAuditInfoList.CountNotDisposed, AnnotationAuditInfoList.CountNotFinalized));
                sb.Append(Counts<AnnotationInfo>
                    (AnnotationInfo.CountNotDisposed, AnnotationInfo.CountNotFinalized));
                sb.Append(Counts<AnnotationInfoList>
                    (AnnotationInfoList.CountNotDisposed, AnnotationInfoList.CountNotFinalized));
                sb.Append(Counts<AnnotationType>
                    (AnnotationType.CountNotDisposed, AnnotationType.CountNotFinalized));
                sb.Append(Counts<AnnotationTypeAnnotation>
                    (AnnotationTypeAnnotation.CountNotDisposed, AnnotationTypeAnnotation.CountNotFinalized));
                sb.Append(Counts<AnnotationTypeAnnotations>
                    (AnnotationTypeAnnotations.CountNotDisposed, AnnotationTypeAnnotations.CountNotFinalized));
                sb.Append(Counts<AnnotationTypeInfo>
                    (AnnotationTypeInfo.CountNotDisposed, AnnotationTypeInfo.CountNotFinalized));
                sb.Append(Counts<AnnotationTypeInfoList>
                    (AnnotationTypeInfoList.CountNotDisposed, AnnotationTypeInfoList.CountNotFinalized));
                // Reading a static member of a type runs that type's static initialization if it
                // has not run yet. A first read of this report can therefore trigger initializers
                // across many listed types. The counters must also convert implicitly to int,
                // since they go straight to int parameters; a long counter would not bind to these
                // overloads.
                sb.Append(Counts<Assignment>
                    (Assignment.CountNotDisposed, Assignment.CountNotFinalized));
                sb.Append(Counts<AssignmentInfo>
                    (AssignmentInfo.CountNotDisposed, AssignmentInfo.CountNotFinalized));
                sb.Append(Counts<AssignmentInfoList>
                    (AssignmentInfoList.CountNotDisposed, AssignmentInfoList.CountNotFinalized));
                sb.Append(Counts<Association>
                    (Association.CountNotDisposed, Association.CountNotFinalized));
                sb.Append(Counts<AssociationInfo>
                    (AssociationInfo.CountNotDisposed, AssociationInfo.CountNotFinalized));
                sb.Append(Counts<AssociationInfoList>
                    (AssociationInfoList.CountNotDisposed, AssociationInfoList.CountNotFinalized));
                sb.Append(Counts<Check>
                    (Check.CountNotDisposed, Check.CountNotFinalized));
                sb.Append(Counts<CheckInfo>
                    (CheckInfo.CountNotDisposed, CheckInfo.CountNotFinalized));
                sb.Append(Counts<CheckInfoList>
                    (CheckInfoList.CountNotDisposed, CheckInfoList.CountNotFinalized));
                // Nothing discovers types automatically. A type whose counters are nonzero never
                // shows up unless it has its own line here. Adding a type to the report means
                // adding a line here and the matching line in UsageAll.
                sb.Append(Counts<ChildFolders>
                    (ChildFolders.CountNotDisposed, ChildFolders.CountNotFinalized));
                sb.Append(Counts<ChildFormats>
                    (ChildFormats.CountNotDisposed, ChildFormats.CountNotFinalized));
                sb.Append(Counts<Connection>
                    (Connection.CountNotDisposed, Connection.CountNotFinalized));
                sb.Append(Counts<ConnectionFolder>
                    (ConnectionFolder.CountNotDisposed, ConnectionFolder.CountNotFinalized));
                sb.Append(Counts<ConnectionFolders>
                    (ConnectionFolders.CountNotDisposed, ConnectionFolders.CountNotFinalized));
                sb.Append(Counts<ConnectionInfo>
                    (ConnectionInfo.CountNotDisposed, ConnectionInfo.CountNotFinalized));
                sb.Append(Counts<ConnectionInfoList>
                    (ConnectionInfoList.CountNotDisposed, ConnectionInfoList.CountNotFinalized));
                sb.Append(Counts<Content>
                    (Content.CountNotDisposed, Content.CountNotFinalized));
                sb.Append(Counts<ContentAudit>
                    (ContentAudit.CountNotDisposed, ContentAudit.CountNotFinalized));
                sb.Append(Counts<ContentAuditInfo>
                    (ContentAuditInfo.CountNotDisposed, ContentAuditInfo.CountNotFinalized));
                sb.Append(Counts<ContentAuditInfoList>
                    (ContentAuditInfoList.CountNotDisposed, ContentAuditInfoList.CountNotFinalized));
                sb.Append(Counts<ContentDetail>
                    (ContentDetail.CountNotDisposed, ContentDetail.CountNotFinalized));
                sb.Append(Counts<ContentDetails>
                    (ContentDetails.CountNotDisposed, ContentDetails.CountNotFinalized));
                sb.Append(Counts<ContentInfo>
                    (ContentInfo.CountNotDisposed, ContentInfo.CountNotFinalized));
                sb.Append(Counts<ContentInfoList>
                    (ContentInfoList.CountNotDisposed, ContentInfoList.CountNotFinalized));
                sb.Append(Counts<ContentItem>
                    (ContentItem.CountNotDisposed, ContentItem.CountNotFinalized));
                sb.Append(Counts<ContentItems>
                    (ContentItems.CountNotDisposed, ContentItems.CountNotFinalized));
                sb.Append(Counts<ContentPart>
                    (ContentPart.CountNotDisposed, ContentPart.CountNotFinalized));
                sb.Append(Counts<ContentParts>
                    (ContentParts.CountNotDisposed, ContentParts.CountNotFinalized));
                sb.Append(Counts<ContentRoUsage>
                    (ContentRoUsage.CountNotDisposed, ContentRoUsage.CountNotFinalized));
                sb.Append(Counts<ContentRoUsages>
                    (ContentRoUsages.CountNotDisposed, ContentRoUsages.CountNotFinalized));
                sb.Append(Counts<ContentTransition>
                    (ContentTransition.CountNotDisposed, ContentTransition.CountNotFinalized));
                sb.Append(Counts<ContentTransitions>
                    (ContentTransitions.CountNotDisposed, ContentTransitions.CountNotFinalized));
                sb.Append(Counts<Detail>
                    (Detail.CountNotDisposed, Detail.CountNotFinalized));
                sb.Append(Counts<DetailInfo>
                    (DetailInfo.CountNotDisposed, DetailInfo.CountNotFinalized));
                sb.Append(Counts<DetailInfoList>
                    (DetailInfoList.CountNotDisposed, DetailInfoList.CountNotFinalized));
                // Swapping the two arguments on a line would still compile, since both parameters
                // are int. The values would then print under each other's column title. Each line
                // must keep CountNotDisposed first and CountNotFinalized second.
                sb.Append(Counts<Document>
                    (Document.CountNotDisposed, Document.CountNotFinalized));
                sb.Append(Counts<DocumentAudit>
                    (DocumentAudit.CountNotDisposed, DocumentAudit.CountNotFinalized));
                sb.Append(Counts<DocumentAuditInfo>
                    (DocumentAuditInfo.CountNotDisposed, DocumentAuditInfo.CountNotFinalized));
                sb.Append(Counts<DocumentAuditInfoList>
                    (DocumentAuditInfoList.CountNotDisposed, DocumentAuditInfoList.CountNotFinalized));
                sb.Append(Counts<DocumentDROUsage>
                    (DocumentDROUsage.CountNotDisposed, DocumentDROUsage.CountNotFinalized));
                sb.Append(Counts<DocumentDROUsages>
                    (DocumentDROUsages.CountNotDisposed, DocumentDROUsages.CountNotFinalized));
                sb.Append(Counts<DocumentEntries>
                    (DocumentEntries.CountNotDisposed, DocumentEntries.CountNotFinalized));
                sb.Append(Counts<DocumentEntry>
                    (DocumentEntry.CountNotDisposed, DocumentEntry.CountNotFinalized));
                sb.Append(Counts<DocumentInfo>
                    (DocumentInfo.CountNotDisposed, DocumentInfo.CountNotFinalized));
                sb.Append(Counts<DocumentInfoList>
                    (DocumentInfoList.CountNotDisposed, DocumentInfoList.CountNotFinalized));
                sb.Append(Counts<DocumentPdf>
                    (DocumentPdf.CountNotDisposed, DocumentPdf.CountNotFinalized));
                sb.Append(Counts<DocumentPdfs>
                    (DocumentPdfs.CountNotDisposed, DocumentPdfs.CountNotFinalized));
                sb.Append(Counts<DocVersion>
                    (DocVersion.CountNotDisposed, DocVersion.CountNotFinalized));
                sb.Append(Counts<DocVersionAssociation>
                    (DocVersionAssociation.CountNotDisposed, DocVersionAssociation.CountNotFinalized));
                sb.Append(Counts<DocVersionAssociations>
                    (DocVersionAssociations.CountNotDisposed, DocVersionAssociations.CountNotFinalized));
                sb.Append(Counts<DocVersionInfo>
                    (DocVersionInfo.CountNotDisposed, DocVersionInfo.CountNotFinalized));
                sb.Append(Counts<DocVersionInfoList>
                    (DocVersionInfoList.CountNotDisposed, DocVersionInfoList.CountNotFinalized));
                sb.Append(Counts<DROUsage>
                    (DROUsage.CountNotDisposed, DROUsage.CountNotFinalized));
                sb.Append(Counts<DROUsageInfo>
                    (DROUsageInfo.CountNotDisposed, DROUsageInfo.CountNotFinalized));
                sb.Append(Counts<DROUsageInfoList>
                    (DROUsageInfoList.CountNotDisposed, DROUsageInfoList.CountNotFinalized));
                sb.Append(Counts<Entry>
                    (Entry.CountNotDisposed, Entry.CountNotFinalized));
                sb.Append(Counts<EntryAudit>
                    (EntryAudit.CountNotDisposed, EntryAudit.CountNotFinalized));
                sb.Append(Counts<EntryAuditInfo>
                    (EntryAuditInfo.CountNotDisposed, EntryAuditInfo.CountNotFinalized));
                sb.Append(Counts<EntryAuditInfoList>
                    (EntryAuditInfoList.CountNotDisposed, EntryAuditInfoList.CountNotFinalized));
                sb.Append(Counts<EntryInfo>
                    (EntryInfo.CountNotDisposed, EntryInfo.CountNotFinalized));
                sb.Append(Counts<EntryInfoList>
                    (EntryInfoList.CountNotDisposed, EntryInfoList.CountNotFinalized));
                sb.Append(Counts<Figure>
                    (Figure.CountNotDisposed, Figure.CountNotFinalized));
                sb.Append(Counts<FigureInfo>
                    (FigureInfo.CountNotDisposed, FigureInfo.CountNotFinalized));
                sb.Append(Counts<FigureInfoList>
                    (FigureInfoList.CountNotDisposed, FigureInfoList.CountNotFinalized));
                sb.Append(Counts<Folder>
                    (Folder.CountNotDisposed, Folder.CountNotFinalized));
                sb.Append(Counts<FolderAssignment>
                    (FolderAssignment.CountNotDisposed, FolderAssignment.CountNotFinalized));
                sb.Append(Counts<FolderAssignments>
                    (FolderAssignments.CountNotDisposed, FolderAssignments.CountNotFinalized));
                sb.Append(Counts<FolderDocVersion>
                    (FolderDocVersion.CountNotDisposed, FolderDocVersion.CountNotFinalized));
                sb.Append(Counts<FolderDocVersions>
                    (FolderDocVersions.CountNotDisposed, FolderDocVersions.CountNotFinalized));
                sb.Append(Counts<FolderInfo>
                    (FolderInfo.CountNotDisposed, FolderInfo.CountNotFinalized));
                sb.Append(Counts<FolderInfoList>
                    (FolderInfoList.CountNotDisposed, FolderInfoList.CountNotFinalized));
                sb.Append(Counts<Format>
                    (Format.CountNotDisposed, Format.CountNotFinalized));
                sb.Append(Counts<FormatContent>
                    (FormatContent.CountNotDisposed, FormatContent.CountNotFinalized));
                sb.Append(Counts<FormatContents>
                    (FormatContents.CountNotDisposed, FormatContents.CountNotFinalized));
                sb.Append(Counts<FormatDocVersion>
                    (FormatDocVersion.CountNotDisposed, FormatDocVersion.CountNotFinalized));
                sb.Append(Counts<FormatDocVersions>
                    (FormatDocVersions.CountNotDisposed, FormatDocVersions.CountNotFinalized));
                sb.Append(Counts<FormatFolder>
                    (FormatFolder.CountNotDisposed, FormatFolder.CountNotFinalized));
                sb.Append(Counts<FormatFolders>
                    (FormatFolders.CountNotDisposed, FormatFolders.CountNotFinalized));
                sb.Append(Counts<FormatInfo>
                    (FormatInfo.CountNotDisposed, FormatInfo.CountNotFinalized));
                sb.Append(Counts<FormatInfoList>
                    (FormatInfoList.CountNotDisposed, FormatInfoList.CountNotFinalized));
                sb.Append(Counts<Grid>
                    (Grid.CountNotDisposed, Grid.CountNotFinalized));
                sb.Append(Counts<GridAudit>
                    (GridAudit.CountNotDisposed, GridAudit.CountNotFinalized));
                sb.Append(Counts<GridAuditInfo>
                    (GridAuditInfo.CountNotDisposed, GridAuditInfo.CountNotFinalized));
                sb.Append(Counts<GridAuditInfoList>
                    (GridAuditInfoList.CountNotDisposed, GridAuditInfoList.CountNotFinalized));
                sb.Append(Counts<GridInfo>
                    (GridInfo.CountNotDisposed, GridInfo.CountNotFinalized));
                sb.Append(Counts<Group>
                    (Group.CountNotDisposed, Group.CountNotFinalized));
                sb.Append(Counts<GroupAssignment>
                    (GroupAssignment.CountNotDisposed, GroupAssignment.CountNotFinalized));
                sb.Append(Counts<GroupAssignments>
                    (GroupAssignments.CountNotDisposed, GroupAssignments.CountNotFinalized));
                sb.Append(Counts<GroupInfo>
                    (GroupInfo.CountNotDisposed, GroupInfo.CountNotFinalized));
                sb.Append(Counts<GroupInfoList>
                    (GroupInfoList.CountNotDisposed, GroupInfoList.CountNotFinalized));
                sb.Append(Counts<GroupMembership>
                    (GroupMembership.CountNotDisposed, GroupMembership.CountNotFinalized));
                sb.Append(Counts<GroupMemberships>
                    (GroupMemberships.CountNotDisposed, GroupMemberships.CountNotFinalized));
                // Each type appears once in the list, so each type produces at most one row. The
                // total number of rows is bounded by the number of Append calls, because every
                // Counts overload returns a single line or nothing.
                sb.Append(Counts<Image>
                    (Image.CountNotDisposed, Image.CountNotFinalized));
                sb.Append(Counts<ImageAudit>
                    (ImageAudit.CountNotDisposed, ImageAudit.CountNotFinalized));
                sb.Append(Counts<ImageAuditInfo>
                    (ImageAuditInfo.CountNotDisposed, ImageAuditInfo.CountNotFinalized));
                sb.Append(Counts<ImageAuditInfoList>
                    (ImageAuditInfoList.CountNotDisposed, ImageAuditInfoList.CountNotFinalized));
                sb.Append(Counts<ImageInfo>
                    (ImageInfo.CountNotDisposed, ImageInfo.CountNotFinalized));
                sb.Append(Counts<Item>
                    (Item.CountNotDisposed, Item.CountNotFinalized));
                sb.Append(Counts<ItemAnnotation>
                    (ItemAnnotation.CountNotDisposed, ItemAnnotation.CountNotFinalized));
                sb.Append(Counts<ItemAnnotations>
                    (ItemAnnotations.CountNotDisposed, ItemAnnotations.CountNotFinalized));
                sb.Append(Counts<ItemAudit>
                    (ItemAudit.CountNotDisposed, ItemAudit.CountNotFinalized));
                sb.Append(Counts<ItemAuditInfo>
                    (ItemAuditInfo.CountNotDisposed, ItemAuditInfo.CountNotFinalized));
                sb.Append(Counts<ItemAuditInfoList>
                    (ItemAuditInfoList.CountNotDisposed, ItemAuditInfoList.CountNotFinalized));
                sb.Append(Counts<ItemDocVersion>
                    (ItemDocVersion.CountNotDisposed, ItemDocVersion.CountNotFinalized));
                sb.Append(Counts<ItemDocVersions>
                    (ItemDocVersions.CountNotDisposed, ItemDocVersions.CountNotFinalized));
                sb.Append(Counts<ItemInfo>
                    (ItemInfo.CountNotDisposed, ItemInfo.CountNotFinalized));
                sb.Append(Counts<ItemInfoList>
                    (ItemInfoList.CountNotDisposed, ItemInfoList.CountNotFinalized));
                sb.Append(Counts<ItemPart>
                    (ItemPart.CountNotDisposed, ItemPart.CountNotFinalized));
                sb.Append(Counts<ItemParts>
                    (ItemParts.CountNotDisposed, ItemParts.CountNotFinalized));
                // Row order is just call order. For example, the ItemTransitions_RangeID row comes
                // before the ItemTransition_RangeID row, even though an ordinal string sort would
                // put them the other way round.
                sb.Append(Counts<ItemTransitions_RangeID>
                    (ItemTransitions_RangeID.CountNotDisposed, ItemTransitions_RangeID.CountNotFinalized));
                sb.Append(Counts<ItemTransitions_ToID>
                    (ItemTransitions_ToID.CountNotDisposed, ItemTransitions_ToID.CountNotFinalized));
                sb.Append(Counts<ItemTransition_RangeID>
                    (ItemTransition_RangeID.CountNotDisposed, ItemTransition_RangeID.CountNotFinalized));
                sb.Append(Counts<ItemTransition_ToID>
                    (ItemTransition_ToID.CountNotDisposed, ItemTransition_ToID.CountNotFinalized));
                sb.Append(Counts<Membership>
                    (Membership.CountNotDisposed, Membership.CountNotFinalized));
                sb.Append(Counts<MembershipInfo>
                    (MembershipInfo.CountNotDisposed, MembershipInfo.CountNotFinalized));
                sb.Append(Counts<MembershipInfoList>
                    (MembershipInfoList.CountNotDisposed, MembershipInfoList.CountNotFinalized));
                sb.Append(Counts<NextItems>
                    (NextItems.CountNotDisposed, NextItems.CountNotFinalized));
                sb.Append(Counts<Part>
                    (Part.CountNotDisposed, Part.CountNotFinalized));
                sb.Append(Counts<PartAudit>
                    (PartAudit.CountNotDisposed, PartAudit.CountNotFinalized));
                sb.Append(Counts<PartAuditInfo>
                    (PartAuditInfo.CountNotDisposed, PartAuditInfo.CountNotFinalized));
                sb.Append(Counts<PartAuditInfoList>
                    (PartAuditInfoList.CountNotDisposed, PartAuditInfoList.CountNotFinalized));
                sb.Append(Counts<PartInfo>
                    (PartInfo.CountNotDisposed, PartInfo.CountNotFinalized));
                sb.Append(Counts<PartInfoList>
                    (PartInfoList.CountNotDisposed, PartInfoList.CountNotFinalized));
                sb.Append(Counts<Pdf>
                    (Pdf.CountNotDisposed, Pdf.CountNotFinalized));
                sb.Append(Counts<PdfInfo>
                    (PdfInfo.CountNotDisposed, PdfInfo.CountNotFinalized));
                sb.Append(Counts<PdfInfoList>
                    (PdfInfoList.CountNotDisposed, PdfInfoList.CountNotFinalized));
                sb.Append(Counts<Permission>
                    (Permission.CountNotDisposed, Permission.CountNotFinalized));
                sb.Append(Counts<PermissionInfo>
                    (PermissionInfo.CountNotDisposed, PermissionInfo.CountNotFinalized));
                sb.Append(Counts<PermissionInfoList>
                    (PermissionInfoList.CountNotDisposed, PermissionInfoList.CountNotFinalized));
                sb.Append(Counts<Revision>
                    (Revision.CountNotDisposed, Revision.CountNotFinalized));
                sb.Append(Counts<RevisionCheck>
                    (RevisionCheck.CountNotDisposed, RevisionCheck.CountNotFinalized));
                sb.Append(Counts<RevisionChecks>
                    (RevisionChecks.CountNotDisposed, RevisionChecks.CountNotFinalized));
                sb.Append(Counts<RevisionInfo>
                    (RevisionInfo.CountNotDisposed, RevisionInfo.CountNotFinalized));
                sb.Append(Counts<RevisionInfoList>
                    (RevisionInfoList.CountNotDisposed, RevisionInfoList.CountNotFinalized));
                sb.Append(Counts<RevisionVersion>
                    (RevisionVersion.CountNotDisposed, RevisionVersion.CountNotFinalized));
                sb.Append(Counts<RevisionVersions>
                    (RevisionVersions.CountNotDisposed, RevisionVersions.CountNotFinalized));
                // typeof(T).Name gives the simple type name without its namespace. Two types with
                // the same simple name in different namespaces would therefore print identical
                // labels.
                sb.Append(Counts<RODb>
                    (RODb.CountNotDisposed, RODb.CountNotFinalized));
                sb.Append(Counts<RODbDROUsage>
                    (RODbDROUsage.CountNotDisposed, RODbDROUsage.CountNotFinalized));
                sb.Append(Counts<RODbDROUsages>
                    (RODbDROUsages.CountNotDisposed, RODbDROUsages.CountNotFinalized));
                sb.Append(Counts<RODbInfo>
                    (RODbInfo.CountNotDisposed, RODbInfo.CountNotFinalized));
                sb.Append(Counts<RODbInfoList>
                    (RODbInfoList.CountNotDisposed, RODbInfoList.CountNotFinalized));
                sb.Append(Counts<RODbROFst>
                    (RODbROFst.CountNotDisposed, RODbROFst.CountNotFinalized));
                sb.Append(Counts<RODbROFsts>
                    (RODbROFsts.CountNotDisposed, RODbROFsts.CountNotFinalized));
                sb.Append(Counts<RODbROImage>
                    (RODbROImage.CountNotDisposed, RODbROImage.CountNotFinalized));
                sb.Append(Counts<RODbROImages>
                    (RODbROImages.CountNotDisposed, RODbROImages.CountNotFinalized));
                sb.Append(Counts<RODbRoUsage>
                    (RODbRoUsage.CountNotDisposed, RODbRoUsage.CountNotFinalized));
                sb.Append(Counts<RODbRoUsages>
                    (RODbRoUsages.CountNotDisposed, RODbRoUsages.CountNotFinalized));
                sb.Append(Counts<ROFst>
                    (ROFst.CountNotDisposed, ROFst.CountNotFinalized));
                sb.Append(Counts<ROFstAssociation>
                    (ROFstAssociation.CountNotDisposed, ROFstAssociation.CountNotFinalized));
                sb.Append(Counts<ROFstAssociations>
                    (ROFstAssociations.CountNotDisposed, ROFstAssociations.CountNotFinalized));
                sb.Append(Counts<ROFstFigure>
                    (ROFstFigure.CountNotDisposed, ROFstFigure.CountNotFinalized));
                sb.Append(Counts<ROFstFigures>
                    (ROFstFigures.CountNotDisposed, ROFstFigures.CountNotFinalized));
                sb.Append(Counts<ROFstInfo>
                    (ROFstInfo.CountNotDisposed, ROFstInfo.CountNotFinalized));
                sb.Append(Counts<ROFstInfoList>
                    (ROFstInfoList.CountNotDisposed, ROFstInfoList.CountNotFinalized));
                sb.Append(Counts<ROImage>
                    (ROImage.CountNotDisposed, ROImage.CountNotFinalized));
                sb.Append(Counts<ROImageFigure>
                    (ROImageFigure.CountNotDisposed, ROImageFigure.CountNotFinalized));
                sb.Append(Counts<ROImageFigures>
                    (ROImageFigures.CountNotDisposed, ROImageFigures.CountNotFinalized));
                sb.Append(Counts<ROImageInfo>
                    (ROImageInfo.CountNotDisposed, ROImageInfo.CountNotFinalized));
                sb.Append(Counts<ROImageInfoList>
                    (ROImageInfoList.CountNotDisposed, ROImageInfoList.CountNotFinalized));
                sb.Append(Counts<Role>
                    (Role.CountNotDisposed, Role.CountNotFinalized));
                sb.Append(Counts<RoleAssignment>
                    (RoleAssignment.CountNotDisposed, RoleAssignment.CountNotFinalized));
                sb.Append(Counts<RoleAssignments>
                    (RoleAssignments.CountNotDisposed, RoleAssignments.CountNotFinalized));
                sb.Append(Counts<RoleInfo>
                    (RoleInfo.CountNotDisposed, RoleInfo.CountNotFinalized));
                sb.Append(Counts<RoleInfoList>
                    (RoleInfoList.CountNotDisposed, RoleInfoList.CountNotFinalized));
                sb.Append(Counts<RolePermission>
                    (RolePermission.CountNotDisposed, RolePermission.CountNotFinalized));
                sb.Append(Counts<RolePermissions>
                    (RolePermissions.CountNotDisposed, RolePermissions.CountNotFinalized));
                sb.Append(Counts<RoUsage>
                    (RoUsage.CountNotDisposed, RoUsage.CountNotFinalized));
                sb.Append(Counts<RoUsageInfo>
                    (RoUsageInfo.CountNotDisposed, RoUsageInfo.CountNotFinalized));
                sb.Append(Counts<RoUsageInfoList>
                    (RoUsageInfoList.CountNotDisposed, RoUsageInfoList.CountNotFinalized));
                sb.Append(Counts<Stage>
                    (Stage.CountNotDisposed, Stage.CountNotFinalized));
                sb.Append(Counts<StageCheck>
                    (StageCheck.CountNotDisposed, StageCheck.CountNotFinalized));
                sb.Append(Counts<StageChecks>
                    (StageChecks.CountNotDisposed, StageChecks.CountNotFinalized));
                sb.Append(Counts<StageInfo>
                    (StageInfo.CountNotDisposed, StageInfo.CountNotFinalized));
                sb.Append(Counts<StageInfoList>
                    (StageInfoList.CountNotDisposed, StageInfoList.CountNotFinalized));
                sb.Append(Counts<StageVersion>
                    (StageVersion.CountNotDisposed, StageVersion.CountNotFinalized));
                sb.Append(Counts<StageVersions>
                    (StageVersions.CountNotDisposed, StageVersions.CountNotFinalized));
                sb.Append(Counts<Transition>
                    (Transition.CountNotDisposed, Transition.CountNotFinalized));
                sb.Append(Counts<TransitionInfo>
                    (TransitionInfo.CountNotDisposed, TransitionInfo.CountNotFinalized));
                sb.Append(Counts<TransitionInfoList>
                    (TransitionInfoList.CountNotDisposed, TransitionInfoList.CountNotFinalized));
                sb.Append(Counts<User>
                    (User.CountNotDisposed, User.CountNotFinalized));
                sb.Append(Counts<UserInfo>
                    (UserInfo.CountNotDisposed, UserInfo.CountNotFinalized));
                sb.Append(Counts<UserInfoList>
                    (UserInfoList.CountNotDisposed, UserInfoList.CountNotFinalized));
                sb.Append(Counts<UserMembership>
                    (UserMembership.CountNotDisposed, UserMembership.CountNotFinalized));
                sb.Append(Counts<UserMemberships>
                    (UserMemberships.CountNotDisposed, UserMemberships.CountNotFinalized));
                // Version binds to the type of that name in WELDAZA.CSLA.Library, not
                // System.Version. C# searches the enclosing namespace before the types imported by
                // the file-level using directives, and System.Version has no counter members. Its
                // row label is just Version.
                sb.Append(Counts<Version>
                    (Version.CountNotDisposed, Version.CountNotFinalized));
                sb.Append(Counts<VersionInfo>
                    (VersionInfo.CountNotDisposed, VersionInfo.CountNotFinalized));
                sb.Append(Counts<VersionInfoList>
                    (VersionInfoList.CountNotDisposed, VersionInfoList.CountNotFinalized));
                sb.Append(Counts<ZContent>
                    (ZContent.CountNotDisposed, ZContent.CountNotFinalized));
                sb.Append(Counts<ZContentInfo>
                    (ZContentInfo.CountNotDisposed, ZContentInfo.CountNotFinalized));
                sb.Append(Counts<ZTransition>
                    (ZTransition.CountNotDisposed, ZTransition.CountNotFinalized));
                // Last row of the list. After it the builder holds the header plus only the types
                // with a nonzero counter, in list order.
                sb.Append(Counts<ZTransitionInfo>
                    (ZTransitionInfo.CountNotDisposed, ZTransitionInfo.CountNotFinalized));

                // Never null and never empty, because the header is appended before any row.
                return sb.ToString();
            }
        }

        /// <summary>
        /// Three-column variant that adds CountCreated before the two counters Usage shows. The
        /// filter differs: a row is dropped only when CountCreated is zero, whatever the other two
        /// are. So a type whose objects were created and whose other two counters have returned to
        /// zero still appears, with zeros in the last two columns.
        /// </summary>
        public static string UsageAll
        {
            // Like Usage, rebuilt on every read from the live counter values with no caching. It
            // reads three counters per type, in argument order: CountCreated, CountNotDisposed,
            // CountNotFinalized.
            get
            {
                // Local builder, so concurrent reads never share partial output. Each row appended
                // is either one complete CR LF line or nothing.
                StringBuilder sb = new StringBuilder();
                // Titles cover the three numeric columns. As in Usage, the leading type-name
                // column has no title, so each row has one more tab-separated field than the
                // header.
                sb.Append("'Created'\t'Not Disposed'\t'Not Finalized'\r\n");
                // Worked example: CountCreated 10, CountNotDisposed 2 and CountNotFinalized 4 give
                // Annotation, tab, 10, tab, 2, tab, 4, CR LF. With 10, 0 and 0 the row still
                // prints, because only the first value decides.
                sb.Append(Counts<Annotation>
                    (Annotation.CountCreated, Annotation.CountNotDisposed, Annotation.CountNotFinalized));
                // The two reports can disagree about which types appear. With CountCreated 0 and
                // CountNotDisposed 1, this report drops the row while Usage shows it. With
                // CountCreated 7 and both other counters 0, this report shows the row while Usage
                // drops it.
                sb.Append(Counts<AnnotationAudit>
                    (AnnotationAudit.CountCreated, AnnotationAudit.CountNotDisposed, AnnotationAudit.CountNotFinalized));
                // Keep this list in step with the matching line in Usage. The two lists name the
                // same types in the same order, but nothing checks that, so a type added to only
                // one report appears only there.
                sb.Append(Counts<AnnotationAuditInfo>
                    (AnnotationAuditInfo.CountCreated, AnnotationAuditInfo.CountNotDisposed, AnnotationAuditInfo.CountNotFinalized));
                sb.Append(Counts<AnnotationAuditInfoList>
                    (AnnotationAuditInfoList.CountCreated, AnnotationAuditInfoList.CountNotDisposed, AnnotationAuditInfoList.CountNotFinalized));
                sb.Append(Counts<AnnotationInfo>
                    (AnnotationInfo.CountCreated, AnnotationInfo.CountNotDisposed, AnnotationInfo.CountNotFinalized));
                sb.Append(Counts<AnnotationInfoList>
                    (AnnotationInfoList.CountCreated, AnnotationInfoList.CountNotDisposed, AnnotationInfoList.CountNotFinalized));
                sb.Append(Counts<AnnotationType>
                    (AnnotationType.CountCreated, AnnotationType.CountNotDisposed, AnnotationType.CountNotFinalized));
                sb.Append(Counts<AnnotationTypeAnnotation>
                    (AnnotationTypeAnnotation.CountCreated, AnnotationTypeAnnotation.CountNotDisposed, AnnotationTypeAnnotation.CountNotFinalized));
                sb.Append(Counts<AnnotationTypeAnnotations>
                    (AnnotationTypeAnnotations.CountCreated, AnnotationTypeAnnotations.CountNotDisposed, AnnotationTypeAnnotations.CountNotFinalized));
                sb.Append(Counts<AnnotationTypeInfo>
                    (AnnotationTypeInfo.CountCreated, AnnotationTypeInfo.CountNotDisposed, AnnotationTypeInfo.CountNotFinalized));
                sb.Append(Counts<AnnotationTypeInfoList>
                    (AnnotationTypeInfoList.CountCreated, AnnotationTypeInfoList.CountNotDisposed, AnnotationTypeInfoList.CountNotFinalized));
                sb.Append(Counts<Assignment>
                    (Assignment.CountCreated, Assignment.CountNotDisposed, Assignment.CountNotFinalized));
                sb.Append(Counts<AssignmentInfo>
                    (AssignmentInfo.CountCreated, AssignmentInfo.CountNotDisposed, AssignmentInfo.CountNotFinalized));
                sb.Append(Counts<AssignmentInfoList>
                    (AssignmentInfoList.CountCreated, AssignmentInfoList.CountNotDisposed, AssignmentInfoList.CountNotFinalized));
                sb.Append(Counts<Association>
                    (Association.CountCreated, Association.CountNotDisposed, Association.CountNotFinalized));
                sb.Append(Counts<AssociationInfo>
                    (AssociationInfo.CountCreated, AssociationInfo.CountNotDisposed, AssociationInfo.CountNotFinalized));
                sb.Append(Counts<AssociationInfoList>
                    (AssociationInfoList.CountCreated, AssociationInfoList.CountNotDisposed, AssociationInfoList.CountNotFinalized));
                sb.Append(Counts<Check>
                    (Check.CountCreated, Check.CountNotDisposed, Check.CountNotFinalized));
                sb.Append(Counts<CheckInfo>
                    (CheckInfo.CountCreated, CheckInfo.CountNotDisposed, CheckInfo.CountNotFinalized));
                sb.Append(Counts<CheckInfoList>
                    (CheckInfoList.CountCreated, CheckInfoList.CountNotDisposed, CheckInfoList.CountNotFinalized));
                sb.Append(Counts<ChildFolders>
                    (ChildFolders.CountCreated, ChildFolders.CountNotDisposed, ChildFolders.CountNotFinalized));
                sb.Append(Counts<ChildFormats>
                    (ChildFormats.CountCreated, ChildFormats.CountNotDisposed, ChildFormats.CountNotFinalized));
                sb.Append(Counts<Connection>
                    (Connection.CountCreated, Connection.CountNotDisposed, Connection.CountNotFinalized));
                sb.Append(Counts<ConnectionFolder>
                    (ConnectionFolder.CountCreated, ConnectionFolder.CountNotDisposed, ConnectionFolder.CountNotFinalized));
                sb.Append(Counts<ConnectionFolders>
                    (ConnectionFolders.CountCreated, ConnectionFolders.CountNotDisposed, ConnectionFolders.CountNotFinalized));
                sb.Append(Counts<ConnectionInfo>
                    (ConnectionInfo.CountCreated, ConnectionInfo.CountNotDisposed, ConnectionInfo.CountNotFinalized));
                sb.Append(Counts<ConnectionInfoList>
                    (ConnectionInfoList.CountCreated, ConnectionInfoList.CountNotDisposed, ConnectionInfoList.CountNotFinalized));
                // A negative counter prints as it is, with its minus sign. Here only a
                // CountCreated of exactly zero suppresses the row, so a CountCreated of -1 still
                // produces a row.
                sb.Append(Counts<Content>
                    (Content.CountCreated, Content.CountNotDisposed, Content.CountNotFinalized));
                sb.Append(Counts<ContentAudit>
                    (ContentAudit.CountCreated, ContentAudit.CountNotDisposed, ContentAudit.CountNotFinalized));
                sb.Append(Counts<ContentAuditInfo>
                    (ContentAuditInfo.CountCreated, ContentAuditInfo.CountNotDisposed, ContentAuditInfo.CountNotFinalized));
                sb.Append(Counts<ContentAuditInfoList>
                    (ContentAuditInfoList.CountCreated, ContentAuditInfoList.CountNotDisposed, ContentAuditInfoList.CountNotFinalized));
                sb.Append(Counts<ContentDetail>
                    (ContentDetail.CountCreated, ContentDetail.CountNotDisposed, ContentDetail.CountNotFinalized));
                sb.Append(Counts<ContentDetails>
                    (ContentDetails.CountCreated, ContentDetails.CountNotDisposed, ContentDetails.CountNotFinalized));
                sb.Append(Counts<ContentInfo>
                    (ContentInfo.CountCreated, ContentInfo.CountNotDisposed, ContentInfo.CountNotFinalized));
                sb.Append(Counts<ContentInfoList>
                    (ContentInfoList.CountCreated, ContentInfoList.CountNotDisposed, ContentInfoList.CountNotFinalized));
                sb.Append(Counts<ContentItem>
                    (ContentItem.CountCreated, ContentItem.CountNotDisposed, ContentItem.CountNotFinalized));
                sb.Append(Counts<ContentItems>
                    (ContentItems.CountCreated, ContentItems.CountNotDisposed, ContentItems.CountNotFinalized));
                sb.Append(Counts<ContentPart>
                    (ContentPart.CountCreated, ContentPart.CountNotDisposed, ContentPart.CountNotFinalized));
                sb.Append(Counts<ContentParts>
                    (ContentParts.CountCreated, ContentParts.CountNotDisposed, ContentParts.CountNotFinalized));
                sb.Append(Counts<ContentRoUsage>
                    (ContentRoUsage.CountCreated, ContentRoUsage.CountNotDisposed, ContentRoUsage.CountNotFinalized));
                sb.Append(Counts<ContentRoUsages>
                    (ContentRoUsages.CountCreated, ContentRoUsages.CountNotDisposed, ContentRoUsages.CountNotFinalized));
                sb.Append(Counts<ContentTransition>
                    (ContentTransition.CountCreated, ContentTransition.CountNotDisposed, ContentTransition.CountNotFinalized));
                sb.Append(Counts<ContentTransitions>
                    (ContentTransitions.CountCreated, ContentTransitions.CountNotDisposed, ContentTransitions.CountNotFinalized));
                sb.Append(Counts<Detail>
                    (Detail.CountCreated, Detail.CountNotDisposed, Detail.CountNotFinalized));
                sb.Append(Counts<DetailInfo>
                    (DetailInfo.CountCreated, DetailInfo.CountNotDisposed, DetailInfo.CountNotFinalized));
                sb.Append(Counts<DetailInfoList>
                    (DetailInfoList.CountCreated, DetailInfoList.CountNotDisposed, DetailInfoList.CountNotFinalized));
                sb.Append(Counts<Document>
                    (Document.CountCreated, Document.CountNotDisposed, Document.CountNotFinalized));
                sb.Append(Counts<DocumentAudit>
                    (DocumentAudit.CountCreated, DocumentAudit.CountNotDisposed, DocumentAudit.CountNotFinalized));
                sb.Append(Counts<DocumentAuditInfo>
                    (DocumentAuditInfo.CountCreated, DocumentAuditInfo.CountNotDisposed, DocumentAuditInfo.CountNotFinalized));
                sb.Append(Counts<DocumentAuditInfoList>
                    (DocumentAuditInfoList.CountCreated, DocumentAuditInfoList.CountNotDisposed, DocumentAuditInfoList.CountNotFinalized));
                sb.Append(Counts<DocumentDROUsage>
                    (DocumentDROUsage.CountCreated, DocumentDROUsage.CountNotDisposed, DocumentDROUsage.CountNotFinalized));
                sb.Append(Counts<DocumentDROUsages>
                    (DocumentDROUsages.CountCreated, DocumentDROUsages.CountNotDisposed, DocumentDROUsages.CountNotFinalized));
                sb.Append(Counts<DocumentEntries>
                    (DocumentEntries.CountCreated, DocumentEntries.CountNotDisposed, DocumentEntries.CountNotFinalized));
                sb.Append(Counts<DocumentEntry>
                    (DocumentEntry.CountCreated, DocumentEntry.CountNotDisposed, DocumentEntry.CountNotFinalized));
                sb.Append(Counts<DocumentInfo>
                    (DocumentInfo.CountCreated, DocumentInfo.CountNotDisposed, DocumentInfo.CountNotFinalized));
                sb.Append(Counts<DocumentInfoList>
                    (DocumentInfoList.CountCreated, DocumentInfoList.CountNotDisposed, DocumentInfoList.CountNotFinalized));
                sb.Append(Counts<DocumentPdf>
                    (DocumentPdf.CountCreated, DocumentPdf.CountNotDisposed, DocumentPdf.CountNotFinalized));
                sb.Append(Counts<DocumentPdfs>
                    (DocumentPdfs.CountCreated, DocumentPdfs.CountNotDisposed, DocumentPdfs.CountNotFinalized));
                sb.Append(Counts<DocVersion>
                    (DocVersion.CountCreated, DocVersion.CountNotDisposed, DocVersion.CountNotFinalized));
                sb.Append(Counts<DocVersionAssociation>
                    (DocVersionAssociation.CountCreated, DocVersionAssociation.CountNotDisposed, DocVersionAssociation.CountNotFinalized));
                sb.Append(Counts<DocVersionAssociations>
                    (DocVersionAssociations.CountCreated, DocVersionAssociations.CountNotDisposed, DocVersionAssociations.CountNotFinalized));
                sb.Append(Counts<DocVersionInfo>
                    (DocVersionInfo.CountCreated, DocVersionInfo.CountNotDisposed, DocVersionInfo.CountNotFinalized));
                sb.Append(Counts<DocVersionInfoList>
                    (DocVersionInfoList.CountCreated, DocVersionInfoList.CountNotDisposed, DocVersionInfoList.CountNotFinalized));
                sb.Append(Counts<DROUsage>
                    (DROUsage.CountCreated, DROUsage.CountNotDisposed, DROUsage.CountNotFinalized));
                sb.Append(Counts<DROUsageInfo>
                    (DROUsageInfo.CountCreated, DROUsageInfo.CountNotDisposed, DROUsageInfo.CountNotFinalized));
                sb.Append(Counts<DROUsageInfoList>
                    (DROUsageInfoList.CountCreated, DROUsageInfoList.CountNotDisposed, DROUsageInfoList.CountNotFinalized));
                sb.Append(Counts<Entry>
                    (Entry.CountCreated, Entry.CountNotDisposed, Entry.CountNotFinalized));
                sb.Append(Counts<EntryAudit>
                    (EntryAudit.CountCreated, EntryAudit.CountNotDisposed, EntryAudit.CountNotFinalized));
                sb.Append(Counts<EntryAuditInfo>
                    (EntryAuditInfo.CountCreated, EntryAuditInfo.CountNotDisposed, EntryAuditInfo.CountNotFinalized));
                sb.Append(Counts<EntryAuditInfoList>
                    (EntryAuditInfoList.CountCreated, EntryAuditInfoList.CountNotDisposed, EntryAuditInfoList.CountNotFinalized));
                sb.Append(Counts<EntryInfo>
                    (EntryInfo.CountCreated, EntryInfo.CountNotDisposed, EntryInfo.CountNotFinalized));
                sb.Append(Counts<EntryInfoList>
                    (EntryInfoList.CountCreated, EntryInfoList.CountNotDisposed, EntryInfoList.CountNotFinalized));
                sb.Append(Counts<Figure>
                    (Figure.CountCreated, Figure.CountNotDisposed, Figure.CountNotFinalized));
                sb.Append(Counts<FigureInfo>
                    (FigureInfo.CountCreated, FigureInfo.CountNotDisposed, FigureInfo.CountNotFinalized));
                sb.Append(Counts<FigureInfoList>
                    (FigureInfoList.CountCreated, FigureInfoList.CountNotDisposed, FigureInfoList.CountNotFinalized));
                sb.Append(Counts<Folder>
                    (Folder.CountCreated, Folder.CountNotDisposed, Folder.CountNotFinalized));
                sb.Append(Counts<FolderAssignment>
                    (FolderAssignment.CountCreated, FolderAssignment.CountNotDisposed, FolderAssignment.CountNotFinalized));
                sb.Append(Counts<FolderAssignments>
                    (FolderAssignments.CountCreated, FolderAssignments.CountNotDisposed, FolderAssignments.CountNotFinalized));
                sb.Append(Counts<FolderDocVersion>
                    (FolderDocVersion.CountCreated, FolderDocVersion.CountNotDisposed, FolderDocVersion.CountNotFinalized));
                sb.Append(Counts<FolderDocVersions>
                    (FolderDocVersions.CountCreated, FolderDocVersions.CountNotDisposed, FolderDocVersions.CountNotFinalized));
                sb.Append(Counts<FolderInfo>
                    (FolderInfo.CountCreated, FolderInfo.CountNotDisposed, FolderInfo.CountNotFinalized));
                sb.Append(Counts<FolderInfoList>
                    (FolderInfoList.CountCreated, FolderInfoList.CountNotDisposed, FolderInfoList.CountNotFinalized));
                sb.Append(Counts<Format>
                    (Format.CountCreated, Format.CountNotDisposed, Format.CountNotFinalized));
                sb.Append(Counts<FormatContent>
                    (FormatContent.CountCreated, FormatContent.CountNotDisposed, FormatContent.CountNotFinalized));
                sb.Append(Counts<FormatContents>
                    (FormatContents.CountCreated, FormatContents.CountNotDisposed, FormatContents.CountNotFinalized));
                sb.Append(Counts<FormatDocVersion>
                    (FormatDocVersion.CountCreated, FormatDocVersion.CountNotDisposed, FormatDocVersion.CountNotFinalized));
                sb.Append(Counts<FormatDocVersions>
                    (FormatDocVersions.CountCreated, FormatDocVersions.CountNotDisposed, FormatDocVersions.CountNotFinalized));
                sb.Append(Counts<FormatFolder>
                    (FormatFolder.CountCreated, FormatFolder.CountNotDisposed, FormatFolder.CountNotFinalized));
                sb.Append(Counts<FormatFolders>
                    (FormatFolders.CountCreated, FormatFolders.CountNotDisposed, FormatFolders.CountNotFinalized));
                sb.Append(Counts<FormatInfo>
                    (FormatInfo.CountCreated, FormatInfo.CountNotDisposed, FormatInfo.CountNotFinalized));
                sb.Append(Counts<FormatInfoList>
                    (FormatInfoList.CountCreated, FormatInfoList.CountNotDisposed, FormatInfoList.CountNotFinalized));
                sb.Append(Counts<Grid>
                    (Grid.CountCreated, Grid.CountNotDisposed, Grid.CountNotFinalized));
                sb.Append(Counts<GridAudit>
                    (GridAudit.CountCreated, GridAudit.CountNotDisposed, GridAudit.CountNotFinalized));
                sb.Append(Counts<GridAuditInfo>
                    (GridAuditInfo.CountCreated, GridAuditInfo.CountNotDisposed, GridAuditInfo.CountNotFinalized));
                sb.Append(Counts<GridAuditInfoList>
                    (GridAuditInfoList.CountCreated, GridAuditInfoList.CountNotDisposed, GridAuditInfoList.CountNotFinalized));
                sb.Append(Counts<GridInfo>
                    (GridInfo.CountCreated, GridInfo.CountNotDisposed, GridInfo.CountNotFinalized));
                sb.Append(Counts<Group>
                    (Group.CountCreated, Group.CountNotDisposed, Group.CountNotFinalized));
                sb.Append(Counts<GroupAssignment>
                    (GroupAssignment.CountCreated, GroupAssignment.CountNotDisposed, GroupAssignment.CountNotFinalized));
                sb.Append(Counts<GroupAssignments>
                    (GroupAssignments.CountCreated, GroupAssignments.CountNotDisposed, GroupAssignments.CountNotFinalized));
                sb.Append(Counts<GroupInfo>
                    (GroupInfo.CountCreated, GroupInfo.CountNotDisposed, GroupInfo.CountNotFinalized));
                sb.Append(Counts<GroupInfoList>
                    (GroupInfoList.CountCreated, GroupInfoList.CountNotDisposed, GroupInfoList.CountNotFinalized));
                sb.Append(Counts<GroupMembership>
                    (GroupMembership.CountCreated, GroupMembership.CountNotDisposed, GroupMembership.CountNotFinalized));
                sb.Append(Counts<GroupMemberships>
                    (GroupMemberships.CountCreated, GroupMemberships.CountNotDisposed, GroupMemberships.CountNotFinalized));
                sb.Append(Counts<Image>
                    (Image.CountCreated, Image.CountNotDisposed, Image.CountNotFinalized));
                sb.Append(Counts<ImageAudit>
                    (ImageAudit.CountCreated, ImageAudit.CountNotDisposed, ImageAudit.CountNotFinalized));
                sb.Append(Counts<ImageAuditInfo>
                    (ImageAuditInfo.CountCreated, ImageAuditInfo.CountNotDisposed, ImageAuditInfo.CountNotFinalized));
                sb.Append(Counts<ImageAuditInfoList>
                    (ImageAuditInfoList.CountCreated, ImageAuditInfoList.CountNotDisposed, ImageAuditInfoList.CountNotFinalized));
                sb.Append(Counts<ImageInfo>
                    (ImageInfo.CountCreated, ImageInfo.CountNotDisposed, ImageInfo.CountNotFinalized));
                // All three member accesses and the type argument must name the same type. A
                // partial edit that changes only some of the four references compiles cleanly and
                // silently mixes one type's numbers with another type's label.
                sb.Append(Counts<Item>
                    (Item.CountCreated, Item.CountNotDisposed, Item.CountNotFinalized));
                sb.Append(Counts<ItemAnnotation>
                    (ItemAnnotation.CountCreated, ItemAnnotation.CountNotDisposed, ItemAnnotation.CountNotFinalized));
                sb.Append(Counts<ItemAnnotations>
                    (ItemAnnotations.CountCreated, ItemAnnotations.CountNotDisposed, ItemAnnotations.CountNotFinalized));
                sb.Append(Counts<ItemAudit>
                    (ItemAudit.CountCreated, ItemAudit.CountNotDisposed, ItemAudit.CountNotFinalized));
                sb.Append(Counts<ItemAuditInfo>
                    (ItemAuditInfo.CountCreated, ItemAuditInfo.CountNotDisposed, ItemAuditInfo.CountNotFinalized));
                sb.Append(Counts<ItemAuditInfoList>
                    (ItemAuditInfoList.CountCreated, ItemAuditInfoList.CountNotDisposed, ItemAuditInfoList.CountNotFinalized));
                sb.Append(Counts<ItemDocVersion>
                    (ItemDocVersion.CountCreated, ItemDocVersion.CountNotDisposed, ItemDocVersion.CountNotFinalized));
                sb.Append(Counts<ItemDocVersions>
                    (ItemDocVersions.CountCreated, ItemDocVersions.CountNotDisposed, ItemDocVersions.CountNotFinalized));
                sb.Append(Counts<ItemInfo>
                    (ItemInfo.CountCreated, ItemInfo.CountNotDisposed, ItemInfo.CountNotFinalized));
                sb.Append(Counts<ItemInfoList>
                    (ItemInfoList.CountCreated, ItemInfoList.CountNotDisposed, ItemInfoList.CountNotFinalized));
                sb.Append(Counts<ItemPart>
                    (ItemPart.CountCreated, ItemPart.CountNotDisposed, ItemPart.CountNotFinalized));
                sb.Append(Counts<ItemParts>
                    (ItemParts.CountCreated, ItemParts.CountNotDisposed, ItemParts.CountNotFinalized));
                sb.Append(Counts<ItemTransitions_RangeID>
                    (ItemTransitions_RangeID.CountCreated, ItemTransitions_RangeID.CountNotDisposed, ItemTransitions_RangeID.CountNotFinalized));
                sb.Append(Counts<ItemTransitions_ToID>
                    (ItemTransitions_ToID.CountCreated, ItemTransitions_ToID.CountNotDisposed, ItemTransitions_ToID.CountNotFinalized));
                sb.Append(Counts<ItemTransition_RangeID>
                    (ItemTransition_RangeID.CountCreated, ItemTransition_RangeID.CountNotDisposed, ItemTransition_RangeID.CountNotFinalized));
                sb.Append(Counts<ItemTransition_ToID>
                    (ItemTransition_ToID.CountCreated, ItemTransition_ToID.CountNotDisposed, ItemTransition_ToID.CountNotFinalized));
                sb.Append(Counts<Membership>
                    (Membership.CountCreated, Membership.CountNotDisposed, Membership.CountNotFinalized));
                sb.Append(Counts<MembershipInfo>
                    (MembershipInfo.CountCreated, MembershipInfo.CountNotDisposed, MembershipInfo.CountNotFinalized));
                sb.Append(Counts<MembershipInfoList>
                    (MembershipInfoList.CountCreated, MembershipInfoList.CountNotDisposed, MembershipInfoList.CountNotFinalized));
                sb.Append(Counts<NextItems>
                    (NextItems.CountCreated, NextItems.CountNotDisposed, NextItems.CountNotFinalized));
                sb.Append(Counts<Part>
                    (Part.CountCreated, Part.CountNotDisposed, Part.CountNotFinalized));
                sb.Append(Counts<PartAudit>
                    (PartAudit.CountCreated, PartAudit.CountNotDisposed, PartAudit.CountNotFinalized));
                sb.Append(Counts<PartAuditInfo>
                    (PartAuditInfo.CountCreated, PartAuditInfo.CountNotDisposed, PartAuditInfo.CountNotFinalized));
                sb.Append(Counts<PartAuditInfoList>
                    (PartAuditInfoList.CountCreated, PartAuditInfoList.CountNotDisposed, PartAuditInfoList.CountNotFinalized));
                sb.Append(Counts<PartInfo>
                    (PartInfo.CountCreated, PartInfo.CountNotDisposed, PartInfo.CountNotFinalized));
                sb.Append(Counts<PartInfoList>
                    (PartInfoList.CountCreated, PartInfoList.CountNotDisposed, PartInfoList.CountNotFinalized));
                sb.Append(Counts<Pdf>
                    (Pdf.CountCreated, Pdf.CountNotDisposed, Pdf.CountNotFinalized));
                sb.Append(Counts<PdfInfo>
                    (PdfInfo.CountCreated, PdfInfo.CountNotDisposed, PdfInfo.CountNotFinalized));
                sb.Append(Counts<PdfInfoList>
                    (PdfInfoList.CountCreated, PdfInfoList.CountNotDisposed, PdfInfoList.CountNotFinalized));
                sb.Append(Counts<Permission>
                    (Permission.CountCreated, Permission.CountNotDisposed, Permission.CountNotFinalized));
                sb.Append(Counts<PermissionInfo>
                    (PermissionInfo.CountCreated, PermissionInfo.CountNotDisposed, PermissionInfo.CountNotFinalized));
                sb.Append(Counts<PermissionInfoList>
                    (PermissionInfoList.CountCreated, PermissionInfoList.CountNotDisposed, PermissionInfoList.CountNotFinalized));
                sb.Append(Counts<Revision>
                    (Revision.CountCreated, Revision.CountNotDisposed, Revision.CountNotFinalized));
                sb.Append(Counts<RevisionCheck>
                    (RevisionCheck.CountCreated, RevisionCheck.CountNotDisposed, RevisionCheck.CountNotFinalized));
                sb.Append(Counts<RevisionChecks>
                    (RevisionChecks.CountCreated, RevisionChecks.CountNotDisposed, RevisionChecks.CountNotFinalized));
                sb.Append(Counts<RevisionInfo>
                    (RevisionInfo.CountCreated, RevisionInfo.CountNotDisposed, RevisionInfo.CountNotFinalized));
                sb.Append(Counts<RevisionInfoList>
                    (RevisionInfoList.CountCreated, RevisionInfoList.CountNotDisposed, RevisionInfoList.CountNotFinalized));
                sb.Append(Counts<RevisionVersion>
                    (RevisionVersion.CountCreated, RevisionVersion.CountNotDisposed, RevisionVersion.CountNotFinalized));
                sb.Append(Counts<RevisionVersions>
                    (RevisionVersions.CountCreated, RevisionVersions.CountNotDisposed, RevisionVersions.CountNotFinalized));
                sb.Append(Counts<RODb>
                    (RODb.CountCreated, RODb.CountNotDisposed, RODb.CountNotFinalized));
                sb.Append(Counts<RODbDROUsage>
                    (RODbDROUsage.CountCreated, RODbDROUsage.CountNotDisposed, RODbDROUsage.CountNotFinalized));
                sb.Append(Counts<RODbDROUsages>
                    (RODbDROUsages.CountCreated, RODbDROUsages.CountNotDisposed, RODbDROUsages.CountNotFinalized));
                sb.Append(Counts<RODbInfo>
                    (RODbInfo.CountCreated, RODbInfo.CountNotDisposed, RODbInfo.CountNotFinalized));
                sb.Append(Counts<RODbInfoList>
                    (RODbInfoList.CountCreated, RODbInfoList.CountNotDisposed, RODbInfoList.CountNotFinalized));
                sb.Append(Counts<RODbROFst>
                    (RODbROFst.CountCreated, RODbROFst.CountNotDisposed, RODbROFst.CountNotFinalized));
                sb.Append(Counts<RODbROFsts>
                    (RODbROFsts.CountCreated, RODbROFsts.CountNotDisposed, RODbROFsts.CountNotFinalized));
                sb.Append(Counts<RODbROImage>
                    (RODbROImage.CountCreated, RODbROImage.CountNotDisposed, RODbROImage.CountNotFinalized));
                sb.Append(Counts<RODbROImages>
                    (RODbROImages.CountCreated, RODbROImages.CountNotDisposed, RODbROImages.CountNotFinalized));
                sb.Append(Counts<RODbRoUsage>
                    (RODbRoUsage.CountCreated, RODbRoUsage.CountNotDisposed, RODbRoUsage.CountNotFinalized));
                sb.Append(Counts<RODbRoUsages>
                    (RODbRoUsages.CountCreated, RODbRoUsages.CountNotDisposed, RODbRoUsages.CountNotFinalized));
                sb.Append(Counts<ROFst>
                    (ROFst.CountCreated, ROFst.CountNotDisposed, ROFst.CountNotFinalized));
                sb.Append(Counts<ROFstAssociation>
                    (ROFstAssociation.CountCreated, ROFstAssociation.CountNotDisposed, ROFstAssociation.CountNotFinalized));
                sb.Append(Counts<ROFstAssociations>
                    (ROFstAssociations.CountCreated, ROFstAssociations.CountNotDisposed, ROFstAssociations.CountNotFinalized));
                sb.Append(Counts<ROFstFigure>
                    (ROFstFigure.CountCreated, ROFstFigure.CountNotDisposed, ROFstFigure.CountNotFinalized));
                sb.Append(Counts<ROFstFigures>
                    (ROFstFigures.CountCreated, ROFstFigures.CountNotDisposed, ROFstFigures.CountNotFinalized));
                sb.Append(Counts<ROFstInfo>
                    (ROFstInfo.CountCreated, ROFstInfo.CountNotDisposed, ROFstInfo.CountNotFinalized));
                sb.Append(Counts<ROFstInfoList>
                    (ROFstInfoList.CountCreated, ROFstInfoList.CountNotDisposed, ROFstInfoList.CountNotFinalized));
                sb.Append(Counts<ROImage>
                    (ROImage.CountCreated, ROImage.CountNotDisposed, ROImage.CountNotFinalized));
                sb.Append(Counts<ROImageFigure>
                    (ROImageFigure.CountCreated, ROImageFigure.CountNotDisposed, ROImageFigure.CountNotFinalized));
                sb.Append(Counts<ROImageFigures>
                    (ROImageFigures.CountCreated, ROImageFigures.CountNotDisposed, ROImageFigures.CountNotFinalized));
                sb.Append(Counts<ROImageInfo>
                    (ROImageInfo.CountCreated, ROImageInfo.CountNotDisposed, ROImageInfo.CountNotFinalized));
                sb.Append(Counts<ROImageInfoList>
                    (ROImageInfoList.CountCreated, ROImageInfoList.CountNotDisposed, ROImageInfoList.CountNotFinalized));
                sb.Append(Counts<Role>
                    (Role.CountCreated, Role.CountNotDisposed, Role.CountNotFinalized));
                sb.Append(Counts<RoleAssignment>
                    (RoleAssignment.CountCreated, RoleAssignment.CountNotDisposed, RoleAssignment.CountNotFinalized));
                sb.Append(Counts<RoleAssignments>
                    (RoleAssignments.CountCreated, RoleAssignments.CountNotDisposed, RoleAssignments.CountNotFinalized));
                sb.Append(Counts<RoleInfo>
                    (RoleInfo.CountCreated, RoleInfo.CountNotDisposed, RoleInfo.CountNotFinalized));
                sb.Append(Counts<RoleInfoList>
                    (RoleInfoList.CountCreated, RoleInfoList.CountNotDisposed, RoleInfoList.CountNotFinalized));
                sb.Append(Counts<RolePermission>
                    (RolePermission.CountCreated, RolePermission.CountNotDisposed, RolePermission.CountNotFinalized));
                sb.Append(Counts<RolePermissions>
                    (RolePermissions.CountCreated, RolePermissions.CountNotDisposed, RolePermissions.CountNotFinalized));
                sb.Append(Counts<RoUsage>
                    (RoUsage.CountCreated, RoUsage.CountNotDisposed, RoUsage.CountNotFinalized));
                sb.Append(Counts<RoUsageInfo>
                    (RoUsageInfo.CountCreated, RoUsageInfo.CountNotDisposed, RoUsageInfo.CountNotFinalized));
                sb.Append(Counts<RoUsageInfoList>
                    (RoUsageInfoList.CountCreated, RoUsageInfoList.CountNotDisposed, RoUsageInfoList.CountNotFinalized));
                sb.Append(Counts<Stage>
                    (Stage.CountCreated, Stage.CountNotDisposed, Stage.CountNotFinalized));
                sb.Append(Counts<StageCheck>
                    (StageCheck.CountCreated, StageCheck.CountNotDisposed, StageCheck.CountNotFinalized));
                sb.Append(Counts<StageChecks>
                    (StageChecks.CountCreated, StageChecks.CountNotDisposed, StageChecks.CountNotFinalized));
                sb.Append(Counts<StageInfo>
                    (StageInfo.CountCreated, StageInfo.CountNotDisposed, StageInfo.CountNotFinalized));
                sb.Append(Counts<StageInfoList>
                    (StageInfoList.CountCreated, StageInfoList.CountNotDisposed, StageInfoList.CountNotFinalized));
                sb.Append(Counts<StageVersion>
                    (StageVersion.CountCreated, StageVersion.CountNotDisposed, StageVersion.CountNotFinalized));
                sb.Append(Counts<StageVersions>
                    (StageVersions.CountCreated, StageVersions.CountNotDisposed, StageVersions.CountNotFinalized));
                sb.Append(Counts<Transition>
                    (Transition.CountCreated, Transition.CountNotDisposed, Transition.CountNotFinalized));
                sb.Append(Counts<TransitionInfo>
                    (TransitionInfo.CountCreated, TransitionInfo.CountNotDisposed, TransitionInfo.CountNotFinalized));
                sb.Append(Counts<TransitionInfoList>
                    (TransitionInfoList.CountCreated, TransitionInfoList.CountNotDisposed, TransitionInfoList.CountNotFinalized));
                sb.Append(Counts<User>
                    (User.CountCreated, User.CountNotDisposed, User.CountNotFinalized));
                sb.Append(Counts<UserInfo>
                    (UserInfo.CountCreated, UserInfo.CountNotDisposed, UserInfo.CountNotFinalized));
                sb.Append(Counts<UserInfoList>
                    (UserInfoList.CountCreated, UserInfoList.CountNotDisposed, UserInfoList.CountNotFinalized));
                sb.Append(Counts<UserMembership>
                    (UserMembership.CountCreated, UserMembership.CountNotDisposed, UserMembership.CountNotFinalized));
                sb.Append(Counts<UserMemberships>
                    (UserMemberships.CountCreated, UserMemberships.CountNotDisposed, UserMemberships.CountNotFinalized));
                // Same binding as in Usage: this is the library's Version type, not
                // System.Version, and its row label is just Version.
                sb.Append(Counts<Version>
                    (Version.CountCreated, Version.CountNotDisposed, Version.CountNotFinalized));
                sb.Append(Counts<VersionInfo>
                    (VersionInfo.CountCreated, VersionInfo.CountNotDisposed, VersionInfo.CountNotFinalized));
                sb.Append(Counts<VersionInfoList>
                    (VersionInfoList.CountCreated, VersionInfoList.CountNotDisposed, VersionInfoList.CountNotFinalized));
                sb.Append(Counts<ZContent>
                    (ZContent.CountCreated, ZContent.CountNotDisposed, ZContent.CountNotFinalized));
                sb.Append(Counts<ZContentInfo>
                    (ZContentInfo.CountCreated, ZContentInfo.CountNotDisposed, ZContentInfo.CountNotFinalized));
                sb.Append(Counts<ZTransition>
                    (ZTransition.CountCreated, ZTransition.CountNotDisposed, ZTransition.CountNotFinalized));
                // Last row of the three-column list. After it the builder holds the header plus
                // every type whose CountCreated is nonzero, in list order.
                sb.Append(Counts<ZTransitionInfo>
                    (ZTransitionInfo.CountCreated, ZTransitionInfo.CountNotDisposed, ZTransitionInfo.CountNotFinalized));

                // Like Usage, the result always starts with the header line, so it is never empty
                // even when no type has a nonzero CountCreated.
                return sb.ToString();
            }
        }

        /// <summary>
        /// Takes a dictionary whose values are lists and adds up the lengths of all the lists. If
        /// that total is nonzero it returns the type name, the number of keys and the total,
        /// tab-separated and ending in CR LF. Example: two keys holding lists of 2 and 3 items give
        /// the name, a tab, 2, a tab, 5. Here T is inferred from the dictionary's value type, so
        /// callers need not name it.
        /// </summary>
        private static string Counts<T>(Dictionary<string, List<T>> cache)
        {
            // Running total of list lengths. It is an int in the default unchecked context, so
            // unless the project turns on overflow checking, a total above int.MaxValue would wrap
            // instead of throwing.
            int count = 0;
            // Walks only the values; the keys never matter except for the count printed below. A
            // null dictionary makes cache.Values throw NullReferenceException, and a null list
            // among the values throws at list.Count.
            foreach (List<T> list in cache.Values)
                count += list.Count;
            // The test is on the item total, not on the key count. A dictionary of four keys that
            // all hold empty lists returns an empty string, exactly like an empty dictionary.
            if (count == 0) return "";
            else
            {
                // Simple type name without namespace. For a generic type it would carry the
                // backtick arity suffix, such as List`1.
                string retVal = typeof(T).Name;
                // cache.Count is the number of keys, including keys whose lists are empty.
                // Example: three keys with lists of 0, 2 and 4 items give 3 here and 6 in the next
                // column.
                retVal += "\t" + cache.Count;
                // Item total followed by a literal CR LF, matching the line ending of the report
                // headers. The int-to-string conversion in this concatenation uses the current
                // culture, which for int only affects the minus sign.
                retVal += "\t" + count + "\r\n";
                return retVal;
            }
        }
        /// <summary>
        /// Single-value overload. Returns the type name and the value, or an empty string when the
        /// value is exactly zero. Any nonzero value, negative included, produces a row; for -1 the
        /// row is the name, a tab and -1.
        /// </summary>
        private static string Counts<T>(int count)
        {
            if (count == 0) return "";
            else
            {
                // Builds the row by string concatenation rather than with a builder. With only a
                // few pieces per row, the result is one short string that the caller appends
                // whole.
                string retVal = typeof(T).Name;
                retVal += "\t" + count + "\r\n";
                return retVal;
            }
        }
        /// <summary>
        /// Overload used by Usage. It suppresses the row only when both values are zero. Any other
        /// pair, including one zero and one negative value, yields the name followed by the first
        /// and then the second value.
        /// </summary>
        private static string Counts<T>(int countNotDisposed, int countNotFinalized)
        {
            // Example: (0, 0) returns an empty string, while (0, 3), (3, 0) and (-1, 0) each
            // return a row. Changing && to || here would hide every type where only one counter is
            // nonzero.
            if (countNotDisposed == 0 && countNotFinalized == 0) return "";
            else
            {
                string retVal = typeof(T).Name;
                // The first argument always lands in the second column, under the 'Not Disposed'
                // title in Usage's header. Column position depends only on parameter order.
                retVal += "\t" + countNotDisposed;
                retVal += "\t" + countNotFinalized + "\r\n";
                return retVal;
            }
        }
        /// <summary>
        /// Overload used by UsageAll. Only countCreated decides whether a row appears; the other
        /// two values are printed as they are, even when both are zero.
        /// </summary>
        private static string Counts<T>(int countCreated, int countNotDisposed, int countNotFinalized)
        {
            // Example: (0, 5, 5) returns an empty string even though the other two values are
            // nonzero. (4, 0, 0) returns a row ending in tab 4, tab 0, tab 0.
            if (countCreated == 0) return "";
            else
            {
                string retVal = typeof(T).Name;
                // Columns follow parameter order: countCreated, then countNotDisposed, then
                // countNotFinalized. This matches the three titles of UsageAll's header.
                retVal += "\t" + countCreated;
                retVal += "\t" + countNotDisposed;
                // The last value closes the row with a literal CR LF, so concatenating rows in the
                // caller needs no separator of its own.
                retVal += "\t" + countNotFinalized + "\r\n";
                return retVal;
            }
        }

    }
}
