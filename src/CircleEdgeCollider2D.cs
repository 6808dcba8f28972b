/*
 * Turns the attached edge collider into a closed circle of the given radius around the object,
 * also in edit mode, and rebuilds the points from Update when the point count or radius stops
 * matching the last build.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(Rigidbody2D), typeof(EdgeCollider2D))]
public class CircleEdgeCollider2D : MonoBehaviour
{
    private EdgeCollider2D EdgeCollider;
    private float CurrentRadius = 0.0f;
    public float Radius = 1.0f;
    public int NumPoints = 32;

    void Start()
    {
        CreateCircle();
    }

    void Update()
    {
        if (NumPoints != EdgeCollider.pointCount || CurrentRadius != Radius)
        {
            CreateCircle();
        }
    }

    void CreateCircle()
    {
        // One extra slot repeats the first point at angle 2π, closing the loop.
        var Points = new Vector2[NumPoints + 1];
        EdgeCollider = GetComponent<EdgeCollider2D>();

        for (int i = 0; i <= NumPoints; i++)
        {
            // Sin for x and cos for y start the circle at (0, Radius) and go clockwise.
            float angle = (2 * Mathf.PI / NumPoints) * i;
            Points[i] = new Vector2(Mathf.Sin(angle), Mathf.Cos(angle)) * Radius;
        }
        EdgeCollider.points = Points;
        CurrentRadius = Radius;
    }
}
