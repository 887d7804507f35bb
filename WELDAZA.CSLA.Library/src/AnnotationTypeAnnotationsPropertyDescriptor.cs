/*
 * Describes one child of AnnotationTypeAnnotations by its index, and casts the base descriptor's
 * _Item back to AnnotationTypeAnnotation.
 */
namespace WELDAZA.CSLA.Library
{
	public class AnnotationTypeAnnotationsPropertyDescriptor : obvolorListPropertyDescriptor
	{
		public AnnotationTypeAnnotationsPropertyDescriptor(AnnotationTypeAnnotations collection, int index) : base(collection, index) { }

		private AnnotationTypeAnnotation Item { get { return (AnnotationTypeAnnotation)_Item; } }
	}
}
