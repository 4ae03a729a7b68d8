/*
 * Fills a static array of fifty display names in Awake and returns a random one through
 * GenerateName. Because the array is static, any script can call GenerateName without a reference.
 * That works only after some NamesGenerator has run Awake; before that, names is null.
 */
using UnityEngine;

public class NamesGenerator : MonoBehaviour {
    public static string[] names;
	// Use this for initialization
	void Awake ()
    {
        // The size is fixed at 50, and every index from 0 to 49 is filled below, so no entry is
        // null.
        names = new string[50];
        names[0] = "Fermin Lyall";
        names[1] = "Emilie Scoles";
        names[2] = "Charlene Opie";
        names[3] = "Zetta Carol";
        names[4] = "Thuy Paton";
        names[5] = "Morton Hires";
        names[6] = "Buck Walmsley";
        names[7] = "Genoveva Krug";
        names[8] = "Stephen Cason";
        names[9] = "Ozie Cruise";
        names[10] = "Serafina Tubbs";
        names[11] = "Clarita Charlie";
        names[12] = "Gladis Latshaw";
        names[13] = "Spencer Helbig";
        names[14] = "Freddy Pollan";
        names[15] = "Delores Spohn";
        names[16] = "Kala Mcgirt";
        names[17] = "Latrisha Breed";
        names[18] = "Kirstie Surrett";
        names[19] = "Rosia Vannatter";
        names[20] = "Marlo Muntz";
        names[21] = "Diedre Shomo";
        names[22] = "Bao Rabalais";
        names[23] = "Byron Parsley";
        names[24] = "Ernesto Bevins";
        names[25] = "Leilani Cosgrove";
        names[26] = "Tyree Macek";
        names[27] = "Ed Scheele";
        names[28] = "Eliseo Robarge";
        names[29] = "Stephenie Riemann";
        names[30] = "Maddie Goodyear";
        names[31] = "Vickey Irizarry";
        names[32] = "Shaniqua Kagawa";
        names[33] = "An Meiser";
        names[34] = "Janie Oldfield";
        names[35] = "Maribeth Leider";
        names[36] = "Elmer Truss";
        names[37] = "Tomas Coombes";
        names[38] = "Ivette Korb";
        names[39] = "Sommer Shorty";
        names[40] = "Latrice Yarger";
        names[41] = "Elisa Simpkins";
        names[42] = "Lonna Dittmer";
        names[43] = "Clare Lukach";
        names[44] = "Natosha Yount";
        names[45] = "Clorinda Koen";
        names[46] = "Janey Buckner";
        names[47] = "Camila Kopf";
        names[48] = "Melita Boxx";
        names[49] = "Verena Garica";
    }

    void Start ()
    {

    }
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    public static string GenerateName()
    {
        // Random.Range with int arguments excludes the upper bound, so the index runs from 0 to
        // Length - 1, here 0 to 49. Repeats are possible because nothing tracks earlier picks.
        return names[Random.Range(0, names.Length)];
    }
}
