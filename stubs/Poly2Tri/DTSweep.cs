// Stand-in for the Poly2Tri library's part that P2T.cs calls: the context and the triangulation itself.
using System;
using System.Collections.Generic;

namespace Poly2Tri
{
	public abstract class TriangulationContext
	{
		public abstract TriangulationAlgorithm Algorithm { get; }
		public ITriangulatable Triangulatable { get; private set; }

		/// <summary>Takes the input and drops triangles from any earlier run.</summary>
		public void PrepareTriangulation(ITriangulatable t)
		{
			Triangulatable = t;
			t.Triangles.Clear();
		}
	}

	public class DTSweepContext : TriangulationContext
	{
		public override TriangulationAlgorithm Algorithm => TriangulationAlgorithm.DTSweep;
	}

	/// <summary>Not a sweep: ear clipping for polygons, Bowyer-Watson for point sets.</summary>
	public static class DTSweep
	{
		public static void Triangulate(DTSweepContext tcx)
		{
			if (tcx.Triangulatable.TriangulationMode == TriangulationMode.Polygon)
			{
				EarClip(tcx.Triangulatable);
			}
			else
			{
				BowyerWatson(tcx.Triangulatable);
			}
		}

		private static double Cross(TriangulationPoint a, TriangulationPoint b, TriangulationPoint c)
		{
			return (b.X - a.X) * (c.Y - a.Y) - (b.Y - a.Y) * (c.X - a.X);
		}

		private static Orientation Orient(TriangulationPoint a, TriangulationPoint b, TriangulationPoint c)
		{
			double d = Cross(a, b, c);
			return d > 0 ? Orientation.CCW : d < 0 ? Orientation.CW : Orientation.Collinear;
		}

		private static void EarClip(ITriangulatable t)
		{
			var ring = new List<TriangulationPoint>(t.Points);
			double area = 0;
			for (int i = 0; i < ring.Count; i++)
			{
				area += Cross(ring[0], ring[i], ring[(i + 1) % ring.Count]);
			}
			if (area < 0)
			{
				ring.Reverse(); // work counter-clockwise
			}
			while (ring.Count > 3)
			{
				int n = ring.Count, ear = -1;
				for (int i = 0; i < n && ear < 0; i++)
				{
					TriangulationPoint a = ring[(i + n - 1) % n], b = ring[i], c = ring[(i + 1) % n];
					if (Orient(a, b, c) != Orientation.CCW)
					{
						continue;
					}
					ear = i;
					foreach (TriangulationPoint p in ring)
					{
						if (p != a && p != b && p != c && Orient(a, b, p) != Orientation.CW
							&& Orient(b, c, p) != Orientation.CW && Orient(c, a, p) != Orientation.CW)
						{
							ear = -1; // another vertex lies in or on the candidate ear
							break;
						}
					}
				}
				if (ear < 0)
				{
					throw new InvalidOperationException("No ear found: the polygon is not simple.");
				}
				t.Triangles.Add(new DelaunayTriangle(ring[(ear + n - 1) % n], ring[ear], ring[(ear + 1) % n]));
				ring.RemoveAt(ear);
			}
			t.Triangles.Add(new DelaunayTriangle(ring[0], ring[1], ring[2]));
		}

		private static bool InCircumcircle(TriangulationPoint[] tr, TriangulationPoint p)
		{
			double ax = tr[0].X - p.X, ay = tr[0].Y - p.Y, bx = tr[1].X - p.X, by = tr[1].Y - p.Y;
			double cx = tr[2].X - p.X, cy = tr[2].Y - p.Y;
			double det = (ax * ax + ay * ay) * (bx * cy - cx * by) - (bx * bx + by * by) * (ax * cy - cx * ay)
				+ (cx * cx + cy * cy) * (ax * by - bx * ay);
			return Cross(tr[0], tr[1], tr[2]) > 0 ? det > 0 : det < 0;
		}

		private static void BowyerWatson(ITriangulatable t)
		{
			IList<TriangulationPoint> pts = t.Points;
			if (pts.Count < 3)
			{
				return;
			}
			double minX = double.MaxValue, minY = double.MaxValue, maxX = double.MinValue, maxY = double.MinValue;
			foreach (TriangulationPoint p in pts)
			{
				minX = Math.Min(minX, p.X); minY = Math.Min(minY, p.Y);
				maxX = Math.Max(maxX, p.X); maxY = Math.Max(maxY, p.Y);
			}
			double d = Math.Max(Math.Max(maxX - minX, maxY - minY), 1e-9), mx = (minX + maxX) / 2, my = (minY + maxY) / 2;
			// Large enough that hull triangles are not lost when the super-triangle is removed.
			var super = new[]
			{
				new TriangulationPoint(mx - 1e6 * d, my - d),
				new TriangulationPoint(mx + 1e6 * d, my - d),
				new TriangulationPoint(mx, my + 1e6 * d),
			};
			var tris = new List<TriangulationPoint[]> { super };
			foreach (TriangulationPoint p in pts)
			{
				List<TriangulationPoint[]> bad = tris.FindAll(tr => InCircumcircle(tr, p));
				// The cavity's rim: edges of bad triangles that no other bad triangle shares.
				var rim = new List<(TriangulationPoint, TriangulationPoint)>();
				foreach (TriangulationPoint[] tr in bad)
				{
					for (int i = 0; i < 3; i++)
					{
						TriangulationPoint u = tr[i], v = tr[(i + 1) % 3];
						int k = rim.FindIndex(e => (e.Item1 == v && e.Item2 == u) || (e.Item1 == u && e.Item2 == v));
						if (k >= 0) rim.RemoveAt(k); else rim.Add((u, v));
					}
				}
				tris.RemoveAll(bad.Contains);
				foreach ((TriangulationPoint u, TriangulationPoint v) in rim)
				{
					tris.Add(new[] { u, v, p });
				}
			}
			foreach (TriangulationPoint[] tr in tris)
			{
				if (Array.IndexOf(super, tr[0]) < 0 && Array.IndexOf(super, tr[1]) < 0 && Array.IndexOf(super, tr[2]) < 0)
				{
					t.Triangles.Add(new DelaunayTriangle(tr[0], tr[1], tr[2]));
				}
			}
		}
	}
}
