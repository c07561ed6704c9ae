using UnityEngine;

public class PyramideCreator : MonoBehaviour
{

    public GameObject die;

    float _x = 0;
    float _y = 0;
    float _z = 0;

    int baseSide = 100;

    float spacing = 1.1f;

    // Use this for initialization
    void Start()
    {
        // Builds a stepped pyramid of 100 layers. The bottom is 100 by 100 and each layer is one
        // smaller per side, so 100·101·201/6 = 338350 copies of die are made.
        int side = baseSide;
        for (int layer = 0; layer < baseSide; layer++)
        {
            for (int height = 0; height < side; height++)
            {
                for (int width = 0; width < side; width++)
                {
                    Instantiate(die, new Vector3(_x, _y, _z), Quaternion.identity);
                    _x = _x + spacing;
                }
                _z = _z + spacing;
                // Moves x back to the start of the row just placed.
                _x = _x - (side * spacing);
            }
            _y = _y + spacing;
            // Moves z back to the layer's first row. The next layer is then raised by spacing and
            // shifted 0.5 in x and z.
            _z = _z - (side * spacing);
            side--;
            _x = _x + 0.5f;
            _z = _z + 0.5f;
        }
    }

    // Update is called once per frame
    void Update()
    {
    }
}
