// Stand-in for the Poly2Tri library's part that P2T.cs calls: the point and triangle types.
namespace Poly2Tri
{
	public class TriangulationPoint
	{
		public double X { get; }
		public double Y { get; }

		public TriangulationPoint(double x, double y)
		{
			X = x;
			Y = y;
		}
	}

	public class DelaunayTriangle
	{
		/// <summary>The three corners, counter-clockwise; they are the caller's own point objects.</summary>
		public TriangulationPoint[] Points { get; }

		public DelaunayTriangle(TriangulationPoint a, TriangulationPoint b, TriangulationPoint c)
		{
			Points = new[] { a, b, c };
		}
	}
}
