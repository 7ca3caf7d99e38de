/*
 * Lets a guard see: each physics step it casts visionRayCount rays spread over fov degrees around
 * its facing, builds a fan-shaped mesh in visionCone from where those rays stop, and catches the
 * player when any ray hits a "Player" collider while the player is not hiding. A catch raises
 * OnCaughtEvent, spawns the exclamation object above the guard and sets the game state to Lost.
 * Hiding is tracked through StealthController's event, and the debug flag draws the rays every
 * frame.
 */
using System.Diagnostics;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class GuardController : MonoBehaviour
{
    public delegate void OnCaughtListener(GameObject guard);

    public static event OnCaughtListener OnCaughtEvent;

    /// <summary>
    /// Added to every ray length when building the cone mesh, so the drawn cone reaches one unit
    /// past where each ray stops.
    /// </summary>
    private const float VISION_RADIUS_EXTRA = 1.0f;

    public float fov = 60.0f;
    public float maxDistance = 4;
    public int visionRayCount = 30;
    public MeshFilter visionCone;
    public GameObject exclamation;
    public bool debug;

    /// <summary>
    /// Filled by CastVisionRays, then read by GenerateVisionCone and DebugVisionCasts.
    /// </summary>
    private VisionRay[] _visionRays;
    private Mesh _visionConeMesh;
    private Vector3[] _visionConeVerts;
    private Vector2[] _visionUvs;
    private bool _isPlayerHiding;

    private StealthController.HidingMonitor mHidingMonitorDelegate;

    // Use this for initialization
    void Start()
    {
        _visionConeMesh = visionCone.mesh;

        _isPlayerHiding = false;

        mHidingMonitorDelegate = OnPlayerHidingStateChanged;
        StealthController.OnHidingStateChangedEvent += mHidingMonitorDelegate;
    }

    // Update is called once per frame
    void Update()
    {
        if (debug)
        {
            DebugVisionCasts();
        }
    }

    void FixedUpdate()
    {
        // The guard's z rotation in degrees is the centre direction of its view.
        CastVisionRays(transform.rotation.eulerAngles.z);
        GenerateVisionCone();

        foreach (var visionRay in _visionRays)
        {
            if (!_isPlayerHiding && visionRay.hit.collider != null && visionRay.hit.collider.CompareTag("Player"))
            {
                // Once one ray has set Lost, this check keeps the remaining rays in the same step
                // from raising the event and spawning more exclamations.
                if (GameStateController.CurrentState != GameStateController.State.Lost)
                {
                    if (OnCaughtEvent != null)
                        OnCaughtEvent(gameObject);
                    
                    GameObject e = Instantiate(exclamation);
                    e.transform.position = transform.position + new Vector3(0, 2.5f, 0);

                    GameStateController.CurrentState = GameStateController.State.Lost;
                }
            }
        }
    }

    void OnDrawGizmos()
    {
        Gizmos.DrawWireMesh(_visionConeMesh, visionCone.transform.position);
    }

    void OnDestroy()
    {
        StealthController.OnHidingStateChangedEvent -= mHidingMonitorDelegate;
    }

    protected void OnPlayerHidingStateChanged(GameObject player, bool hiding)
    {
        _isPlayerHiding = hiding;
    }

    private void CastVisionRays(float rotation)
    {
        // The array is rebuilt only when visionRayCount has changed, so the rays are reused
        // between steps.
        if (_visionRays == null || _visionRays.Length != visionRayCount)
        {
            _visionRays = new VisionRay[visionRayCount];
            for (int i = 0; i < visionRayCount; i++)
                _visionRays[i] = new VisionRay();
        }


        // Starts at the left edge of the view and steps fov/(count - 1) each ray. With fov 60 and
        // 30 rays, the angles run from -30 to +30 around the facing.
        float curAngle = rotation - fov / 2.0f;

        for (int i = 0; i < visionRayCount; i++)
        {
            // Turns the angle in degrees into a unit direction; 0 points along +x and 90 along +y.
            Vector2 dir = new Vector2(Mathf.Cos(Mathf.Deg2Rad * curAngle), Mathf.Sin(Mathf.Deg2Rad * curAngle));

            Vector3 position = transform.position;

            _visionRays[i].ray.origin = new Vector2(position.x, position.y);
            _visionRays[i].ray.direction = dir;
            // The hit has a null collider when nothing lies within maxDistance.
            _visionRays[i].hit = Physics2D.Raycast(_visionRays[i].ray.origin, _visionRays[i].ray.direction, maxDistance);

            curAngle += fov / (visionRayCount - 1);
        }
    }

    private void GenerateVisionCone()
    {
        // The mesh layout is built only when the vertex count does not match: vertex 0 is the
        // guard and vertex i + 1 is the end of ray i.
        if (_visionConeMesh.vertexCount != visionRayCount + 1)
        {
            _visionConeVerts = new Vector3[visionRayCount + 1];
            _visionUvs = new Vector2[visionRayCount + 1];

            Vector3[] normals = new Vector3[visionRayCount + 1];
            int[] triangles = new int[3 * visionRayCount];

            for (int i = 0; i < visionRayCount + 1; i++)
            {
                _visionConeVerts[i] = new Vector3();
                _visionUvs[i] = new Vector2();
                normals[i] = new Vector3(0, 0, 1.0f);
            }

            int e = 0;
            for (; e < visionRayCount - 1; e++)
            {
                // Each triangle joins the centre to the ends of two neighbouring rays, i + 1 and i
                // + 2.
                triangles[3 * e] = e + 2;
                triangles[3 * e + 1] = e + 1;
                triangles[3 * e + 2] = 0;
            }
		
			// The last triangle joins the end of the last ray, index visionRayCount, to the end of
			// the first ray and the centre.
			triangles[3 * e] = 1;
			triangles[3 * e + 1] = e + 1;
			triangles[3 * e + 2] = 0;

            _visionConeMesh.vertices = _visionConeVerts;
            _visionConeMesh.normals = normals;
            _visionConeMesh.triangles = triangles;
        }

        _visionConeVerts[0].Set(0, 0, -2.0f);
        _visionUvs[0].Set(0, 0);

        for (int i = 0; i < visionRayCount; i++)
        {
            Vector2 dir = _visionRays[i].ray.direction.normalized;
            float distance;

            if (_visionRays[i].hit.collider != null)
            {
                distance = _visionRays[i].hit.distance;
            }
            else
            {
                // A ray that hit nothing counts at the full maxDistance.
                distance = maxDistance;
            }

            distance += VISION_RADIUS_EXTRA;

            Vector2 point = _visionRays[i].ray.origin + distance * dir;
            // Vertices are relative to the guard, because the cone object is moved to the guard's
            // position at the end.
            _visionConeVerts[i + 1].Set(point.x - transform.position.x, point.y - transform.position.y, -2.0f);

            // UV x is the vertex's distance from the centre over the longest possible length: with
            // maxDistance 4, a free ray gives 5 / 5 = 1 and a ray stopped at 1.5 gives 2.5 / 5 =
            // 0.5.
            _visionUvs[i + 1].x = (_visionConeVerts[0] - _visionConeVerts[i + 1]).magnitude / (maxDistance + VISION_RADIUS_EXTRA);
        }

        _visionConeMesh.vertices = _visionConeVerts;
        _visionConeMesh.uv = _visionUvs;
        _visionConeMesh.RecalculateBounds();
        _visionConeMesh.RecalculateNormals();
        // Passing false keeps the mesh readable, so its vertices can be written again in the next
        // step.
        _visionConeMesh.UploadMeshData(false);
        // Only the index buffer is reordered: the vertices keep the indices that later steps write.
        _visionConeMesh.OptimizeIndexBuffers();
        visionCone.transform.position = transform.position;
    }

    private void DebugVisionCasts()
    {
        Vector3 rayStart = new Vector3();
        Vector3 rayDirection = new Vector3();
        foreach (VisionRay visionRay in _visionRays)
        {
            Ray2D ray = visionRay.ray;

            // Get the start point
            rayStart.x = ray.origin.x;
            rayStart.y = ray.origin.y;
            rayStart.z = 0;

            // Get the direction
            rayDirection.x = ray.direction.x;
            rayDirection.y = ray.direction.y;
            rayDirection.z = 0;

            // Determine the ray length, and color
            Collider2D rayCollider = visionRay.hit.collider;
            float rayLength;
            Color rayColor;
            // Red marks a ray hitting the player, yellow any other hit, and green a free ray drawn
            // at full length.
            if (rayCollider != null)
            {
                if (rayCollider.CompareTag("Player"))
                    rayColor = Color.red;
                else
                    rayColor = Color.yellow;

                rayLength = visionRay.hit.distance;
            }
            else
            {
                rayColor = Color.green;
                rayLength = maxDistance;
            }

            // Draw the ray
            Debug.DrawRay(rayStart, rayLength * rayDirection, rayColor);
        }
    }

    /// <summary>
    /// Pairs a cast ray with its result; as a struct, each entry is changed in place through
    /// _visionRays[i].
    /// </summary>
    private struct VisionRay
    {
        public Ray2D ray;
        public RaycastHit2D hit;
    }
}
