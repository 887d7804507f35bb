using System.Linq;
using WELDAZA.CSLA.Library;
using Xunit;

namespace Library.Tests
{
	[Collection("Main database")]
	public class FormatAndAnnotationTests
	{
		[Fact]
		public void PlantFormatIsReadFromTheSeed()
		{
			PlantFormat pf = FormatInfo.Get(1).PlantFormat;
			Assert.Equal("High", pf.FormatData.StepDataList[1].Type);
			Assert.Equal("Procedure Steps", pf.DocStyles.DocStyleList[0].Name);
			Assert.Equal("{Proc Num}, Step {First Step}", pf.FormatData.TransData.TransTypeList[2].TransFormat);
			ProcedureInfo proc = Make.Procedure(Make.ProcedureSet("Format"), null, "OP-8", "Drain");
			Assert.True(proc.Sections[0].IsStepSection);
			Assert.Equal("High", proc.Sections[0].Steps[0].FormatStepData.Type);
		}

		[Fact]
		public void SectionColumnModeSetToItsDefaultStoresNoOverride()
		{
			ProcedureInfo proc = Make.Procedure(Make.ProcedureSet("Columns"), null, "OP-15", "Vent");
			SectionConfig config = Section.Get(proc.Sections[0].ItemID).SectionConfig;
			config.Section_ColumnMode = config.Section_ColumnMode;
			Assert.DoesNotContain("ColumnMode", config.ToString());
		}

		[Fact]
		public void AnnotationsAreMadeAndListedByItemAndType()
		{
			ProcedureInfo proc = Make.Procedure(Make.ProcedureSet("Annotations"), null, "OP-9", "Isolate");
			AnnotationType reviewNote = AnnotationType.MakeAnnotationType("Review Note", "");
			int stepID = proc.Sections[0].Steps[0].ItemID;
			using (Item step = Item.Get(stepID))
				Annotation.MakeAnnotation(step, reviewNote, "", "check the valve number", "");

			Assert.Contains(AnnotationTypeInfoList.Get().Cast<AnnotationTypeInfo>(), t => t.Name == "Verification Required");
			AnnotationInfo note = AnnotationInfoList.GetByItemID(stepID).Cast<AnnotationInfo>().Single();
			Assert.Equal("check the valve number", note.SearchText);
			Assert.Equal(reviewNote.TypeID, note.TypeID);
			Assert.Single(AnnotationInfoList.GetByTypeID(reviewNote.TypeID));
		}

		[Fact]
		public void ItemAnnotationKeepsItsTypeWhenSavedAgain()
		{
			ProcedureInfo proc = Make.Procedure(Make.ProcedureSet("Annotation resave"), null, "OP-13", "Vent");
			AnnotationType type = AnnotationType.GetByName("Verification Required");
			Item step = Item.Get(proc.Sections[0].Steps[0].ItemID);
			ItemAnnotation note = step.ItemAnnotations.Add(type);
			note.SearchText = "first";
			step = step.Save();
			note.SearchText = "second";
			step.Save();
			Assert.Equal(type.TypeID, AnnotationInfo.Get(note.AnnotationID).TypeID);
		}
	}
}
