/*
 * Holds a background transform and its damping factor, serializable for the Inspector.
 */
using UnityEngine;


[System.Serializable]
public class BackGround
{
    

        public Transform _backGround;
        public float _damping = .5f;


}
