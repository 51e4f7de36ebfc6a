/*
 * Scrolls a renderer's texture by moving its material's main texture offset every frame, while a
 * coroutine keeps the offset small.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BackGroundScroll : MonoBehaviour {
	
    private Renderer myRend;
    public Vector2 speed = new Vector2(1f, 1f);
    
	void Start()
    {
        myRend = GetComponent<Renderer>();
        StartCoroutine(offsetIni());
	}
    
    private IEnumerator offsetIni()
    {
        while (true)
        {
            Vector2 offset = myRend.material.mainTextureOffset;

            float newX = offset.x;
            float newY = myRend.material.mainTextureOffset.y;

            // Every 10 seconds each axis keeps only its fraction; C# % keeps the sign, so -1.3
            // becomes -0.3.
            newX %= 1f;
            newY %= 1f;

            myRend.material.mainTextureOffset = new Vector2(newX, newY);

            yield return new WaitForSeconds(10f);
        }
    }

    private void Update()
    {
        // With speed (1, 1) the offset moves 0.01 units per second on each axis.
        myRend.material.mainTextureOffset += speed * Time.deltaTime / 100;
    }
}
