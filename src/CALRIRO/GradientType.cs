/*
 * Shapes a 2D gradient can take: linear, radial, or radial fitted to width or height.
 */
namespace CALRIRO
{
	public enum GradientType
	{
		Horizontal,
		Vertical,
		Radial,

		RadialAspectFitWidth,
		RadialAspectFitHeight
	}
}
