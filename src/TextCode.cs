/*
 * Each frame, shows the num-th character of a RandomCode's codeNum on this TextMesh.
 */
using UnityEngine;

public class TextCode : MonoBehaviour
{
	public GameObject CodeManager;
	public int num;
	private TextMesh text;
    public string Code;

	void Start()
	{
		text = GetComponent<TextMesh>();
	}

	void Update()
	{
        Code = CodeManager.GetComponent<RandomCode>().codeNum.ToString();
        // Indexing throws if num falls outside the string.
        text.text = Code[num].ToString();
	}
}
