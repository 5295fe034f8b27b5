/*
 * Keeps the first instance as Instance and speaks a phrase by setting the key on this object's
 * DialogPhrase and calling Say.
 */
using UnityEngine;


namespace GlobalScripts
{
    public class GlobalSayPhrase : MonoBehaviour
    {
        public static GlobalSayPhrase Instance;
       void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
               
            }
        }
        
        public void SayPhrase(string key)
        {
            GetComponent<DialogPhrase>().key = key;
            GetComponent<DialogPhrase>().Say();
          
        }
    }
}
