using UnityEngine;

public class Stars : MonoBehaviour
{
	public GameObject[] stars;
	private int Starcounts;
	private int i;
	// Use this for initialization
	void Start()
	{
		foreach (var item in stars)
		{
			stars[i].SetActive(false);
			i++;
		}
		int LevelIndex = int.Parse(gameObject.transform.parent.name);
		Starcounts = GameConstants.getStarsCount(LevelIndex);
		for (int j = 0; j < Starcounts; j++)
		{
			stars[j].SetActive(true);
		}
	}

	// Update is called once per frame
	void Update()
	{

	}
}
