using UnityEngine;

public class ZRotator : MonoBehaviour {

   public Vector3 speed;

   // Use this for initialization
   void Start () {
      
   }
   
   // Update is called once per frame
   void Update () {
      transform.localEulerAngles += speed * Time.deltaTime;
   }
}
