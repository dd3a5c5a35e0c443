// Stand-in for SharpVectors.Converters.SvgViewbox (a WPF Viewbox showing an SVG file): only the Source
// that part 002 sets. It draws nothing; WPF never runs under Mono, and no served package renders SVG here.
using System;
using System.Windows.Controls;

namespace SharpVectors.Converters
{
    public class SvgViewbox : Viewbox
    {
        public Uri Source { get; set; }
    }
}
