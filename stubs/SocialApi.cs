// Stand-in for the game centre sign-in, which is not rebuilt: nothing is sent; it writes the
// figures that it would report.
using UnityEngine;

public class SocialApi
{
	public static void Loguearte (int scoreTotal, int pantallasPasadas, int totalEstrellas)
	{
		Debug.Log("SocialApi.Loguearte: score " + scoreTotal + ", levels " + pantallasPasadas + ", stars " + totalEstrellas);
	}
}
