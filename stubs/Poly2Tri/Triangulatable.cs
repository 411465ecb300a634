// Stand-in for the Poly2Tri library's part that P2T.cs calls: the inputs that get triangulated.
using System.Collections.Generic;

namespace Poly2Tri
{
	public interface ITriangulatable
	{
		IList<TriangulationPoint> Points { get; }
		List<DelaunayTriangle> Triangles { get; }
		TriangulationMode TriangulationMode { get; }
	}

	/// <summary>Loose points; triangulation covers their convex hull.</summary>
	public class PointSet : ITriangulatable
	{
		private readonly List<TriangulationPoint> _points;

		public PointSet(IEnumerable<TriangulationPoint> points)
		{
			_points = new List<TriangulationPoint>(points);
		}

		public IList<TriangulationPoint> Points => _points.AsReadOnly();
		public List<DelaunayTriangle> Triangles { get; } = new List<DelaunayTriangle>();
		public virtual TriangulationMode TriangulationMode => TriangulationMode.Unconstrained;
	}

	/// <summary>Only its mode differs here: the stand-in keeps no constraint edges.</summary>
	public class ConstrainedPointSet : PointSet
	{
		public ConstrainedPointSet(IEnumerable<TriangulationPoint> points) : base(points)
		{
		}

		public override TriangulationMode TriangulationMode => TriangulationMode.Constrained;
	}

	/// <summary>A simple polygon (either winding, may be non-convex, no holes): its points in order.</summary>
	public class Polygon : PointSet
	{
		public Polygon(IEnumerable<TriangulationPoint> points) : base(points)
		{
		}

		public override TriangulationMode TriangulationMode => TriangulationMode.Polygon;
	}

	public class PolygonSet
	{
		private readonly List<Polygon> _polygons = new List<Polygon>();

		public IEnumerable<Polygon> Polygons => _polygons;
		public void Add(Polygon p) => _polygons.Add(p);
	}
}
