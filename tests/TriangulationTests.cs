/*
 * Checks Poly2Tri's P2T.Triangulate on a single polygon, a point set and a polygon set. Each case
 * compares triangle counts, summed areas and corners with values worked out by hand. Points builds
 * the input from flat x,y pairs, Area gives shoelace areas for a ring or a list of triangles, and
 * AssertCovers bundles the polygon checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Poly2Tri;
using Xunit;

namespace Game.Tests
{
	public class TriangulationTests
	{
		/// <summary>
		/// Reads values in pairs, so (0,0,4,0) makes (0,0) and (4,0). An odd trailing value is
		/// dropped.
		/// </summary>
		private static List<TriangulationPoint> Points(params double[] xy) =>
			Enumerable.Range(0, xy.Length / 2).Select(i => new TriangulationPoint(xy[2 * i], xy[2 * i + 1])).ToList();

		// Shoelace area of a ring of points (absolute, so either winding).
		private static double Area(IList<TriangulationPoint> ring) =>
			Math.Abs(Enumerable.Range(0, ring.Count).Sum(i =>
				ring[i].X * ring[(i + 1) % ring.Count].Y - ring[(i + 1) % ring.Count].X * ring[i].Y)) / 2;

		/// <summary>
		/// The summed area equals the region's area only when the triangles do not overlap.
		/// </summary>
		private static double Area(IEnumerable<DelaunayTriangle> tris) => tris.Sum(t => Area(t.Points));

		private static void AssertCovers(Polygon p)
		{
			// A simple polygon of n vertices splits into n - 2 triangles, so the six-point L gives
			// 4.
			Assert.Equal(p.Points.Count - 2, p.Triangles.Count);
			Assert.Equal(Area(p.Points), Area(p.Triangles), 9);
			// Every triangle corner must be one of the polygon's own points, so no points are
			// added.
			Assert.All(p.Triangles.SelectMany(t => t.Points), c => Assert.Contains(c, p.Points));
		}

		[Fact]
		public void NonConvexPolygon_GivesNMinus2TrianglesCoveringItsArea()
		{
			// An L shape, listed clockwise.
			var l = new Polygon(Points(0, 0, 0, 3, 1, 3, 1, 1, 3, 1, 3, 0));

			P2T.Triangulate(l);

			AssertCovers(l);
			// The L is a 3 by 3 square minus a 2 by 2 one, which leaves 9 - 4 = 5.
			Assert.Equal(5, Area(l.Triangles), 9);
		}

		[Fact]
		public void PointSet_GivesDelaunayTrianglesCoveringTheHull()
		{
			// A square's corners, its centre and one more inner point.
			List<TriangulationPoint> pts = Points(0, 0, 4, 0, 4, 4, 0, 4, 2, 2, 3, 1);
			var set = new PointSet(pts);

			P2T.Triangulate(set);

			Assert.Equal(6, set.Triangles.Count); // 2n - 2 - hull points
			Assert.Equal(16, Area(set.Triangles), 9);
			foreach (DelaunayTriangle t in set.Triangles)
			{
				TriangulationPoint a = t.Points[0], b = t.Points[1], c = t.Points[2];
				Assert.All(t.Points, q => Assert.Contains(q, pts));
				// d, ux and uy give the triangle's circumcentre, and r2 its squared radius.
				double d = 2 * (a.X * (b.Y - c.Y) + b.X * (c.Y - a.Y) + c.X * (a.Y - b.Y));
				double ux = ((a.X * a.X + a.Y * a.Y) * (b.Y - c.Y) + (b.X * b.X + b.Y * b.Y) * (c.Y - a.Y) + (c.X * c.X + c.Y * c.Y) * (a.Y - b.Y)) / d;
				double uy = ((a.X * a.X + a.Y * a.Y) * (c.X - b.X) + (b.X * b.X + b.Y * b.Y) * (a.X - c.X) + (c.X * c.X + c.Y * c.Y) * (b.X - a.X)) / d;
				double r2 = (a.X - ux) * (a.X - ux) + (a.Y - uy) * (a.Y - uy);
				// No input point may lie strictly inside any circumcircle. The 1e-9 margin lets
				// points lying on the circle pass.
				Assert.All(pts, q => Assert.False((q.X - ux) * (q.X - ux) + (q.Y - uy) * (q.Y - uy) < r2 - 1e-9));
			}

			// A point just inside the hull's edge (50,1)-(8,56) keeps its thin triangle on that edge.
			var nearHull = new PointSet(Points(50, 1, 40, 52, 8, 56, 21, 39));
			P2T.Triangulate(nearHull);
			// The hull is the triangle (50,1), (40,52), (8,56), whose shoelace area is 1592 / 2 =
			// 796. The one inner point splits it into 3 triangles.
			Assert.Equal((3, 796.0), (nearHull.Triangles.Count, Area(nearHull.Triangles)));
		}

		[Fact]
		public void PolygonSet_TriangulatesEachPolygon()
		{
			var square = new Polygon(Points(0, 0, 2, 0, 2, 2, 0, 2));
			// The dart is non-convex, because (11,2) lies inside the triangle formed by its other
			// three points.
			var dart = new Polygon(Points(10, 0, 14, 2, 10, 4, 11, 2));
			var set = new PolygonSet();
			set.Add(square);
			set.Add(dart);

			// One call triangulates every polygon in the set, and each result is read back from
			// its own polygon.
			P2T.Triangulate(set);

			AssertCovers(square);
			AssertCovers(dart);
		}
	}
}
