/*
 * Carries one piece of text along with its SvgText and SvgScale to the code that processes it. The
 * text is fixed at construction; the SvgText and SvgScale can be replaced later.
 */
namespace Jaldalin.Svg.Library
{
    public class SvgProcessTextArgs
    {
        private string _MyText;
        public string MyText { get { return _MyText; } }
        private SvgText _MySvgText;
        public SvgText MySvgText { get { return _MySvgText; } set { _MySvgText = value; } }
        private SvgScale _MySvgScale;
        public SvgScale MySvgScale { get { return _MySvgScale; } set { _MySvgScale = value; } }

        public SvgProcessTextArgs(string myText, SvgText mySvgText, SvgScale mySvgScale)
        {
            _MyText = myText;
            _MySvgText = mySvgText;
            _MySvgScale = mySvgScale;
        }
    }
}
