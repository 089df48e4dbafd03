/*
 * Produces a random order of five indices once per level, keeps it in save data and passes it to a
 * listener object. GeneratePassword shuffles the order and announces it with OnGeneratePassword.
 * Load restores the order and announces OnLoaded, so the listener can lay out the same order
 * either way.
 */
using System;
using UnityEngine;

public class LostChildrenPuzzlePasswordBehaviour : MonoBehaviour
{
    public GameObject eventListener = null;

    /// <summary>
    /// Inspector-visible copy of the hidden passwords array, refreshed whenever the order is
    /// generated or loaded.
    /// </summary>
    public int[] Passwords = new int[] { -1, -1, -1, -1, -1 };

    [HideInInspector]
    public int[] passwords = new int[] { -1, -1, -1, -1, -1 };

    public void GeneratePassword()
    {

        // A first entry other than -1 means the order already exists, from an earlier call or a
        // load, so it is kept.
        if (this.passwords[0] != -1)
        {
            return;
        }

        for (int i = 0; i < this.passwords.Length; i++)
        {
            this.passwords[i] = i;
        }
        // 100 random swaps of the identity order 0..4; draws with equal indices are skipped, so
        // fewer swaps may actually happen.
        for (int k = 0; k < 100; k++)
        {
            int i = UnityEngine.Random.Range(0, this.passwords.Length);
            int j = UnityEngine.Random.Range(0, this.passwords.Length);
            if (i == j)
            {
                continue;
            }
            int temp = this.passwords[i];
            this.passwords[i] = this.passwords[j];
            this.passwords[j] = temp;
        }

        this.Passwords = new int[this.passwords.Length];
        for (int i = 0; i < passwords.Length; i++) this.Passwords[i] = this.passwords[i];
        if (this.eventListener != null)
        {
            this.eventListener.SendMessage("OnGeneratePassword", this.passwords, SendMessageOptions.DontRequireReceiver);
        }

    }

    void Save(LevelInfoArgs args)
    {
        // Each index takes four bytes in BitConverter's machine byte order: five entries give 20
        // bytes, which Load reads back at offsets 0, 4, 8, 12 and 16.
        args.data = new byte[4 * this.passwords.Length];
        for (int i = 0; i < this.passwords.Length; i++)
        {
            Buffer.BlockCopy(BitConverter.GetBytes(this.passwords[i]), 0, args.data, i * 4, 4);
        }
        args.proceed = true;
    }

    void Load(LevelInfoArgs args)
    {
        for (int i = 0; i < this.passwords.Length; i++)
        {
            this.passwords[i] = BitConverter.ToInt32(args.data, i * 4);
        }
        this.Passwords = new int[this.passwords.Length];
        for (int i = 0; i < passwords.Length; i++) this.Passwords[i] = this.passwords[i];
        if (this.eventListener != null)
        {
            this.eventListener.SendMessage("OnLoaded", this.passwords, SendMessageOptions.DontRequireReceiver);
        }
        args.proceed = true;
    }
}
