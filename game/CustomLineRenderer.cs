/*
 * Builds a flat ribbon mesh through a list of points, each with its own position, color and
 * half-width, and rebuilds it whenever a camera is about to draw the object. Callers size the line
 * with SetVertexCount, which also allocates the buffers, then fill the points with the setters;
 * changes show at the next rebuild. UpdateMesh walks the points and pushes edge vertices through
 * addVertex, which feeds addIndex to grow a strip-like triangle list, with repeated indices
 * fanning the joints.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One control point; halfWidth is the distance from the centre line to each edge, so SetWidth
/// stores half the width it is given.
/// </summary>
public class CustomLineVertex {
	public Vector3 position = Vector3.zero;
	public Color color = Color.white;
	public float halfWidth = 0.5f;
}

[RequireComponent( typeof( MeshFilter ), typeof( MeshRenderer ) )]
public class CustomLineRenderer : MonoBehaviour {

	private Mesh _mesh;

	/// <summary>
	/// Sized by SetVertexCount for the worst case; UpdateMesh rewrites them from slot 0 and hands
	/// whole arrays to the mesh, so slots past the cursors keep zeros or values from earlier
	/// builds.
	/// </summary>
	private int[] _indices = new int[0];
	private Vector3[] _vertices = new Vector3[0];
	private Vector3[] _normals = new Vector3[0];
	private Vector2[] _uv = new Vector2[0];
	private Color[] _colors = new Color[0];

	/// <summary>
	/// Write cursors into _indices and _vertices, reset at the start of each UpdateMesh.
	/// </summary>
	private int _indexCount;
	private int _vertexCount;

	private List<CustomLineVertex> _points = new List<CustomLineVertex>();

	void Awake() {

		_mesh = new Mesh();
		_points = new List<CustomLineVertex>();

		GetComponent<MeshFilter>().sharedMesh = _mesh;

	}

	void Start() {

		UpdateMesh( Camera.main );

	}

	void OnWillRenderObject() {

		// Camera.current is the camera about to draw this renderer, so the mesh is rebuilt for
		// each camera that draws it.
		UpdateMesh( Camera.current );

	}

	/// <summary>
	/// Every vertex also extends the triangle stream; the returned slot lets callers feed the same
	/// vertex to addIndex again.
	/// </summary>
	private int addVertex( Vector3 pos, Vector3 normal, Vector2 uv, Color color ) {

		_vertices[ _vertexCount ] = pos;
		_normals[ _vertexCount ] = normal;
		_colors[ _vertexCount ] = color;
		_uv[ _vertexCount ] = uv;

        int vertexIndex = _vertexCount;
		addIndex( vertexIndex );
        
		_vertexCount++;

		return vertexIndex;

	}

	/// <summary>
	/// Turns an index stream into a triangle list: the first three form one triangle, then each
	/// index forms a triangle with the two before it, with winding alternating by the parity of the
	/// count. For vertices 0 to 4 this writes (0,1,2), (1,3,2), (2,3,4).
	/// </summary>
	private void addIndex( int index ) {

		if ( _indexCount < 3 ) {
			
			_indices[ _indexCount ] = index;
			_indexCount++;

        } else if ((_indexCount & 1) == 1)
        {
            
            _indices[_indexCount] = _indices[_indexCount - 2];
            _indexCount++;
            _indices[_indexCount] = (index);
            _indexCount++;
            _indices[_indexCount] = _indices[_indexCount - 3];
            _indexCount++;
                              
        } else
        {
		
			_indices[ _indexCount ] = _indices[ _indexCount - 1 ];
			_indexCount++;
			_indices[ _indexCount ] = _indices[ _indexCount - 3 ];
			_indexCount++;
			_indices[ _indexCount ] = index;
			_indexCount++;

		}

	}

	private void UpdateMesh( Camera aCamera ) {
		
		// Carry the previous point's edge offset and direction; the last point has no next point
		// and reuses lastDir.
		Vector3 lastNormal = Vector3.zero;
		Vector3 lastDir = Vector3.zero;

		_indexCount = 0;
		_vertexCount = 0;

		for ( int i = 0; i < _points.Count; i++ ) {
			
			Vector3 vertPos = _points[ i ].position;

			Vector3 vertNorm = new Vector3(0, 1, 0);
			Color vertColor = _points[ i ].color;
			Vector3 vertDir = ( i == _points.Count - 1 ) ? lastDir : _points[ i + 1 ].position - _points[ i ].position;

			// U runs from 0 to 1 by point index, so with 5 points point 2 gets 0.5; a single point
			// uses 0 to avoid dividing by zero.
			float t = _points.Count == 1 ? 0 : ( float )i / ( _points.Count - 1 );

			Vector2 uvfront = new Vector2( t, 0 );
			Vector2 uvback = new Vector2( t, 1 );

			// Crossing with up gives a horizontal perpendicular scaled to halfWidth, and the edges
			// sit at position ± normal. A zero direction, as with one point or two equal
			// positions, yields a zero offset.
			Vector3 normal = Vector3.Cross( vertDir, vertNorm ).normalized * _points[ i ].halfWidth;

			if ( i == 0 || i == _points.Count - 1 ) {

				addVertex( vertPos + normal, vertNorm, uvfront, vertColor );
				addVertex( vertPos - normal, vertNorm, uvback, vertColor );

			} else if ( Vector3.Dot( lastNormal, normal ) > 0 ) {

				// The two segment offsets point the same way: one side gets the averaged offset
				// and the other both full offsets, four vertices in all. v0 is fed again so the
				// extra triangles share it, and the sign against the new direction picks which
				// side is averaged.
				if ( Vector3.Dot( lastNormal, vertDir ) < 0 ) {

					addVertex( vertPos + lastNormal, vertNorm, uvfront, vertColor );      // 0
					int v0 = addVertex( vertPos - ( lastNormal + normal ) * 0.5f, vertNorm, uvback, vertColor );  // 1
					addVertex( vertPos + ( lastNormal + normal ) * 0.5f, vertNorm, uvfront, vertColor );          // 2

					addIndex( v0 );

					addVertex( vertPos + normal, vertNorm, uvfront, vertColor );          // 3

					addIndex( v0 );                                                                              // 1

				} else {

					int v0 = addVertex( vertPos + ( lastNormal + normal ) * 0.5f, vertNorm, uvfront, vertColor ); // 0
					addVertex( vertPos - lastNormal, vertNorm, uvback, vertColor );                               // 1

					addIndex( v0 );                                                                              // 0

					addVertex( vertPos - ( lastNormal + normal ) * 0.5f, vertNorm, uvback, vertColor );           // 2
					addIndex( v0 );                                                                              // 0

					addVertex( vertPos - normal, vertNorm, uvback, vertColor );                                   // 3

				}

			} else if ( Vector3.Dot( lastNormal, vertDir ) < 0 ) {

				// The offsets disagree, so both old edges are kept and a tip vertex is placed at
				// half of lastDir - vertDir times halfWidth, so its distance grows with segment
				// length. The tip index is repeated to join triangles on both sides before the new
				// edges.
				addVertex( vertPos + lastNormal, vertNorm, uvfront, vertColor );      // 0
				addVertex( vertPos - lastNormal, vertNorm, uvback, vertColor );       // 1

				int v0 = addVertex( vertPos + ( lastDir - vertDir ) * 0.5f * _points[ i ].halfWidth,
					vertNorm, uvfront, vertColor );   // 2

				addIndex( v0 );                                                  // 2

				addVertex( vertPos + normal, vertNorm, uvfront, vertColor );      // 3
				addVertex( vertPos - normal, vertNorm, uvback, vertColor );       // 4

			} else {

				// Same joint for the other turn direction, with the tip on the back UV.
				addVertex( vertPos + lastNormal, vertNorm, uvfront, vertColor );      // 0
				addVertex( vertPos - lastNormal, vertNorm, uvback, vertColor );       // 1

				int v0 = addVertex( vertPos + ( lastDir - vertDir ) * 0.5f * _points[ i ].halfWidth,
					vertNorm, uvback, vertColor );   // 2

				addIndex( v0 );                                                  // 2

				addVertex( vertPos + normal, vertNorm, uvfront, vertColor );      // 3
				addVertex( vertPos - normal, vertNorm, uvback, vertColor );       // 4

			}

			lastDir = vertDir;
			lastNormal = normal;

		}

		// if mesh points to some vertices more than once, it won't change,
		// so we need to add some addional vertices again.
		for ( int i = _indexCount; i < _indices.Length; i++ ) {

			_indices[ i ] = _indices[ _indexCount - 1 ];

		}


		// Cleared first, so a smaller vertex array is not checked against the last build's
		// triangles.
		_mesh.Clear();
		_mesh.vertices = _vertices;
		_mesh.uv = _uv;
		_mesh.normals = _normals;
		_mesh.colors = _colors;

		_mesh.SetTriangles( _indices, 0 );

		_mesh.RecalculateBounds();

	}

	/// <summary>
	/// Clamps to 0..32767 points, trims or pads with default points, and reallocates every buffer
	/// even when the count is unchanged. For example, 10 points give room for 50 vertices and 180
	/// indices.
	/// </summary>
	public void SetVertexCount( int aCount ) {

		aCount = Mathf.Clamp( aCount, 0, short.MaxValue );

		if ( _points.Count > aCount ) {

			_points.RemoveRange( aCount, _points.Count - aCount );

		}

		while ( _points.Count < aCount ) {
			
			_points.Add( new CustomLineVertex() );

		}

		int maxVertCount = _points.Count * 5;

		_vertices = new Vector3[ maxVertCount ];
		_uv = new Vector2[ maxVertCount ];
		_colors = new Color[ maxVertCount ];
		_normals = new Vector3[ maxVertCount ];
		// Each point calls addVertex or addIndex at most six times, and each call writes at most
		// three indices.
		_indices = new int[ _points.Count * 6 * 3 ];

	}

	/// <summary>
	/// aIndex must be below the count set by SetVertexCount, otherwise the list indexer throws.
	/// </summary>
	public void SetPosition( int aIndex, Vector3 aPosition ) {

		_points[ aIndex ].position = aPosition;

	}

	public void SetWidth( int aIndex, float aWidth ) {

		_points[ aIndex ].halfWidth = aWidth * 0.5f;

	}

	public void SetColor( int aIndex, Color aColor ) {
		
		_points[ aIndex ].color = aColor;

	}

	/// <summary>
	/// Interpolates by point index, not by distance. With 3 points and widths 2 to 4, the middle
	/// point gets width 3, so halfWidth 1.5.
	/// </summary>
	public void SetWidth( float aStartWidth, float aEndWidth ) {

		for ( int i = 0; i < _points.Count; i++ ) {
			
			_points[ i ].halfWidth = Mathf.Lerp( aStartWidth, aEndWidth, ( float )i / ( _points.Count - 1 ) ) * 0.5f;

		}

	}

	public void SetColor( Color aStart, Color aEnd ) {

		for ( int i = 0; i < _points.Count; i++ ) {

			// The first point gets aStart and the last aEnd, interpolated by index like SetWidth.
			_points[ i ].color = Color.Lerp( aStart, aEnd, ( float )i / ( _points.Count - 1 ) );

		}

	}

}
