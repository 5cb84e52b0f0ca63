/*
 * Moves this layer a fraction of the camera's travel and, when a batch template is assigned, keeps
 * three copies of it stacked vertically so the layer seems endless. Awake records the camera's
 * start position, measures the template from its children and builds the pool in that order, since
 * the pool spacing needs the measured size. Each Update first moves the layer, then compares the
 * camera's height with the current tile's edges. When the camera passes one, it moves the far tile
 * to the other end of the stack and shifts the current index.
 */
using UnityEngine;

public class Parallax : MonoBehaviour
{   
    /// <summary>
    /// At 0 the layer stays at its start position, and at 1 it follows the camera exactly.
    /// </summary>
    [Range(0,1)][SerializeField] float m_speed;
    [SerializeField] private GameObject m_reciclingBatch;
    [SerializeField] private float m_batchOffset;
    private Vector3 m_origin;
    private GameObject[] m_reciclingPool;
    private float m_diffBottom;
    private float m_diffTop;
    private float m_batchSize;
    /// <summary>
    /// Index into the three-slot pool of the tile the camera is in. Here "left" means below and
    /// "right" means above.
    /// </summary>
    private int m_currentIndex;

    private void Awake() 
    {
        // The layer is later placed between this start point and the live camera position, so the
        // layer's own x and y at startup are replaced on the first Update.
        m_origin = Camera.main.transform.position;
        m_origin.z = transform.position.z;

        if(m_reciclingBatch != null)
        {
            CalulateBatchSize();
            CreatePool();
        }
    }

    private void CalulateBatchSize()
    {
        Vector3 bottom = m_reciclingBatch.transform.position;
        Vector3 top = bottom;
        // Only direct children's pivot heights are used, not renderer bounds.
        foreach (Transform t in m_reciclingBatch.transform)
        {
            if(t.position.y < bottom.y)
            {
                bottom = t.position;
            }

            if(t.position.y > top.y)
            {
                top = t.position;
            }
        }

        // Bottom and top start at the batch origin, so the measured span always includes it even
        // if every child lies above or below it.
        m_batchSize = top.y - bottom.y;
        // The two distances always add up to the batch size.
        m_diffBottom = m_reciclingBatch.transform.position.y - bottom.y;
        m_diffTop = top.y - m_reciclingBatch.transform.position.y;
    }

    private void CreatePool()
    {
        // The template becomes the middle tile. Its neighbours are placed relative to it.
        m_reciclingBatch.transform.position = Vector3.zero;
        m_reciclingPool = new GameObject[3];
        m_currentIndex = 1;

        m_reciclingPool[0] = Instantiate(m_reciclingBatch, transform);
        m_reciclingPool[1] = m_reciclingBatch;
        m_reciclingPool[2] = Instantiate(m_reciclingBatch, transform);

        SetAtLeftof(m_reciclingPool[0], m_reciclingBatch);
        SetAtRightof(m_reciclingPool[2], m_reciclingBatch);
    }

    private void SetAtLeftof(GameObject go, GameObject of)
    {
        Vector3 result = of.transform.position;
        // The anchor is dropped by the batch height plus the gap, wherever the anchor lies between
        // its children.
        result.y = result.y - m_batchSize - m_batchOffset;
        go.transform.position = result;
    }

    private void SetAtRightof(GameObject go, GameObject of)
    {
        Vector3 result = of.transform.position;
        result.y += m_batchSize + m_batchOffset;
        go.transform.position = result;
    }

    private int GetIndexLeft()
    {
        // Wraps around the ring: index 0 gives 2.
        int i = m_currentIndex - 1;
        if(i<0)
        {
            i = 2;
        }
        return i;
    }

    private int GetIndexRight()
    {
        int i = m_currentIndex + 1;
        if (i > 2)
        {
            i = 0;
        }
        return i;
    }

    private void RecicleToLeft()
    {
        int right = GetIndexRight();
        int left = GetIndexLeft();

        // With current 1, the tile above (2) moves below tile 0, and tile 0 becomes current.
        SetAtLeftof(m_reciclingPool[right], m_reciclingPool[left]);
        m_currentIndex = left;
    }

    private void RecicleToRight()
    {
        int right = GetIndexRight();
        int left = GetIndexLeft();
        // With current 1, tile 0 moves above tile 2, and tile 2 becomes current. Its neighbours
        // are then 1 below and 0 above.
        SetAtRightof(m_reciclingPool[left], m_reciclingPool[right]);
        m_currentIndex = right;
    }

    void Update()
    {
        Vector3 result = Camera.main.transform.position;
        result.z = m_origin.z;
        // With speed 0.5, a camera that has risen 10 units raises the layer by 5.
        transform.position = Vector3.Lerp(m_origin, result, m_speed);

        if (m_reciclingBatch != null)
        {
            GameObject currentBatch = m_reciclingPool[m_currentIndex];
            float currentY = currentBatch.transform.position.y;
            float cameraY = Camera.main.transform.position.y;
            // Recycling happens once the camera passes the middle of the gap past the current
            // tile's top or bottom edge, so the neighbour is already placed before the view
            // reaches the edge.
            if(cameraY > (currentY + m_diffTop + m_batchOffset*0.5))
            {
                RecicleToRight();
            }
            else if (cameraY < (currentY - m_diffBottom - m_batchOffset*0.5))
            {
                RecicleToLeft();
            }
        }
    }
}
