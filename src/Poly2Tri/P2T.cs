/*
 * Triangulates polygon sets, single polygons, constrained point sets and point sets. Each path
 * creates a context, prepares it with the input and runs the sweep. Both branches of the algorithm
 * switch create a DTSweepContext and run DTSweep, so every algorithm value behaves the same.
 */
namespace Poly2Tri
{
	public static class P2T
	{
		public static void Triangulate(PolygonSet ps)
		{
			foreach (Polygon p in ps.Polygons)
			{
				Triangulate(p);
			}
		}

		public static void Triangulate(Polygon p)
		{
			Triangulate(_defaultAlgorithm, p);
		}

		public static void Triangulate(ConstrainedPointSet cps)
		{
			Triangulate(_defaultAlgorithm, cps);
		}

		public static void Triangulate(PointSet ps)
		{
			Triangulate(_defaultAlgorithm, ps);
		}

		public static TriangulationContext CreateContext(TriangulationAlgorithm algorithm)
		{
			if (algorithm == TriangulationAlgorithm.DTSweep)
			{
				return new DTSweepContext();
			}
			return new DTSweepContext();
		}

		public static void Triangulate(TriangulationAlgorithm algorithm, ITriangulatable t)
		{
			TriangulationContext tcx = CreateContext(algorithm);
			tcx.PrepareTriangulation(t);
			Triangulate(tcx);
		}

		public static void Triangulate(TriangulationContext tcx)
		{
			TriangulationAlgorithm algorithm = tcx.Algorithm;
			if (algorithm == TriangulationAlgorithm.DTSweep)
			{
				// The cast requires a DTSweepContext, and any other context type throws
				// InvalidCastException.
				DTSweep.Triangulate((DTSweepContext)tcx);
			}
			else
			{
				DTSweep.Triangulate((DTSweepContext)tcx);
			}
		}

		public static void Warmup()
		{
		}

		private static TriangulationAlgorithm _defaultAlgorithm = TriangulationAlgorithm.DTSweep;
	}
}
