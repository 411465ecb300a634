// Stand-in for the Poly2Tri library's part that P2T.cs calls: the inputs that get triangulated.
using System;
using System.Collections.Generic;

namespace Poly2Tri
{
	public interface ITriangulatable
	{
		IList<TriangulationPoint> Points { get; }
		IList<DelaunayTriangle> Triangles { get; }
		TriangulationMode TriangulationMode { get; }
		void ClearTriangles();
		void AddTriangle(DelaunayTriangle t);
	}

	/// <summary>A simple polygon (either winding, may be non-convex, no holes).</summary>
	public class Polygon : ITriangulatable
	{
		private readonly List<TriangulationPoint> _points;
		private readonly List<DelaunayTriangle> _triangles = new List<DelaunayTriangle>();

		public Polygon(IEnumerable<TriangulationPoint> points)
		{
			_points = new List<TriangulationPoint>(points);
			if (_points.Count < 3)
			{
				throw new ArgumentException("A polygon needs at least 3 points.", nameof(points));
			}
		}

		public IList<TriangulationPoint> Points => _points.AsReadOnly();
		public IList<DelaunayTriangle> Triangles => _triangles.AsReadOnly();
		public TriangulationMode TriangulationMode => TriangulationMode.Polygon;
		public void ClearTriangles() => _triangles.Clear();
		public void AddTriangle(DelaunayTriangle t) => _triangles.Add(t);
	}

	public class PolygonSet
	{
		private readonly List<Polygon> _polygons = new List<Polygon>();

		public IEnumerable<Polygon> Polygons => _polygons;
		public void Add(Polygon p) => _polygons.Add(p);
	}

	/// <summary>Loose points; triangulation covers their convex hull.</summary>
	public class PointSet : ITriangulatable
	{
		private readonly List<TriangulationPoint> _points;
		private readonly List<DelaunayTriangle> _triangles = new List<DelaunayTriangle>();

		public PointSet(IEnumerable<TriangulationPoint> points)
		{
			_points = new List<TriangulationPoint>(points);
		}

		public IList<TriangulationPoint> Points => _points.AsReadOnly();
		public IList<DelaunayTriangle> Triangles => _triangles.AsReadOnly();
		public virtual TriangulationMode TriangulationMode => TriangulationMode.Unconstrained;
		public void ClearTriangles() => _triangles.Clear();
		public void AddTriangle(DelaunayTriangle t) => _triangles.Add(t);
	}

	/// <summary>Only its mode differs here: the stand-in keeps no constraint edges.</summary>
	public class ConstrainedPointSet : PointSet
	{
		public ConstrainedPointSet(IEnumerable<TriangulationPoint> points) : base(points)
		{
		}

		public override TriangulationMode TriangulationMode => TriangulationMode.Constrained;
	}
}
