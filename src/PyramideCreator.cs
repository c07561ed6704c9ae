using UnityEngine;

public class PyramideCreator : MonoBehaviour
{

    public GameObject die;

    float _x = 0;
    float _y = 0;
    float _z = 0;

    int a_start = 100;

    float b = 1.1f;

    // Use this for initialization
    void Start()
    {
        // Builds a stepped pyramid of 100 layers. The bottom is 100 by 100 and each layer is one
        // smaller per side, so 100·101·201/6 = 338350 copies of die are made.
        int a = a_start;
        for (int ya = 0; ya < a_start; ya++)
        {
            for (int height = 0; height < a; height++)
            {
                for (int width = 0; width < a; width++)
                {
                    Instantiate(die, new Vector3(_x, _y, _z), Quaternion.identity);
                    _x = _x + b;
                }
                _z = _z + b;
                // Moves x back to the start of the row just placed.
                _x = _x - (a * b);
            }
            _y = _y + b;
            // Moves z back to the layer's first row. The next layer is then raised by b and
            // shifted 0.5 in x and z.
            _z = _z - (a * b);
            a--;
            _x = _x + 0.5f;
            _z = _z + 0.5f;
        }
    }

    // Update is called once per frame
    void Update()
    {
    }
}
