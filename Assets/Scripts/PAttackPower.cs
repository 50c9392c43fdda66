/*
 * On awake, reads three saved floats under inspector-set keys, scales them, and writes them into
 * the sibling StatusC: attack and defense are replaced, health and max health are raised.
 */
using UnityEngine;

public class PAttackPower : MonoBehaviour
{
    public string atkC;
    public string DefC;
    public string HelthC;

    public float atkV;
    public float defV;
    public float helV;
   
    void Awake()
    {
        // GetFloat returns 0 for a missing key, which gives zero attack.
        atkV = PlayerPrefs.GetFloat(atkC);
        atkV = atkV * 10;
        int attack = Mathf.FloorToInt(atkV);
        defV = PlayerPrefs.GetFloat(DefC);
        defV = defV * 10;
        int defen = Mathf.FloorToInt(defV);
        helV = PlayerPrefs.GetFloat(HelthC);
        // For example, a stored 0.5 becomes 85, which is then added to both health and maxHealth.
        helV = helV * 170;
        int hea = Mathf.FloorToInt(helV);
        GetComponent<StatusC>().atk = attack;
        GetComponent<StatusC>().def = defen;
        GetComponent<StatusC>().health = GetComponent<StatusC>().health + hea;
        GetComponent<StatusC>().maxHealth = GetComponent<StatusC>().maxHealth + hea;
        
    }
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
