/*
 * Names the 2D drawing layers: drawing, grid, sizing, symbol, page-overlap and test layers.
 */
namespace PrintControl
{
	internal enum Layer2D
	{
		Drawing,
		Grid,
		Sizing,
		Symbol,
		Test,
		TestBBCenter,
		TestGridCenter,
		OverlapPage,
		
	}
}
