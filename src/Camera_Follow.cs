using UnityEngine;

public class Camera_Follow : MonoBehaviour
{
    public GameObject player;              // Objek player
    public float cameraHeight = 20f;       // Jarak kamera dari player

    void Start()
    {
        // Tidak ada inisialisasi khusus di sini
    }

    void Update()
    {
        // Mendapatkan posisi player
        Vector3 playerPosition = player.transform.position;

        // Menambahkan tinggi kamera pada posisi z player
        playerPosition.z += cameraHeight;

        // Mengatur posisi kamera agar mengikuti player
        transform.position = playerPosition;
    }
}
