using UnityEngine;
using UnityEngine.UI;

public class MakeItUpper : MonoBehaviour
{
    private InputField input;


    // Start is called before the first frame update
    void Start()
    {
        input = GetComponent<InputField>();
    }

    // Update is called once per frame
    void Update()
    {
        // Runs every frame, so text pasted or set from code also ends up in upper case.
        if (input.text != "")
        {
            input.text = input.text.ToUpper();

        }
    }
}
