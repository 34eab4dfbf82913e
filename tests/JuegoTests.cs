/*
 * Drives the game through Juego.Jugar one frame at a time on the stub engine and checks the ship's
 * movement, shots, damage and death, the birds' patrol, shots and return, the lasers' return to
 * their pools, pool growth and the frame counter. Every test first rebuilds the scene through
 * Juego.Cargar. With targetFrameRate unset or 50, each frame lasts 0.02 s and holds one physics
 * step, so game times become frame counts. State is read from positions, the ship's animator
 * flags, and private fields fetched by name with Juego.Campo.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The engine's state is static: one test at a time, each on the scene loaded anew.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JuegoTests
{
    private static void Frames(int cuantos, params string[] teclas)
    {
        for (int i = 0; i < cuantos; i++)
        {
            Juego.Jugar(teclas);
        }
    }

    /// <summary>
    /// Runs keyless frames until at least cuantos T components are active and returns how many it
    /// ran: 0 if they already are, and it never returns if they never appear.
    /// </summary>
    private static int FramesHasta<T>(int cuantos)
    {
        int frames = 0;
        for (; Activos<T>().Length < cuantos; frames++)
        {
            Juego.Jugar();
        }
        return frames;
    }

    private static T[] Activos<T>() => Object.FindObjectsOfType<T>();

    private static T Leer<T>(object objeto, string campo) => (T)Juego.Campo(objeto, campo).GetValue(objeto);

    private static nave Nave() => GameObject.Find("nave").GetComponent<nave>();

    private static bool Bandera(string nombre) => GameObject.Find("nave").GetComponent<Animator>().GetBool(nombre);

    // The scene without birds, after the pools have filled.
    private static void CargarSinPajaros()
    {
        Juego.Cargar();
        GameObject.Find("GenerarPajaros").SetActive(false);
        Frames(1);
    }

    private static GameObject Poner(GameObject laser, float x, float y)
    {
        laser.transform.position = new Vector3(x, y, 0);
        return laser;
    }

    [Fact]
    public void NaveSeMueve()
    {
        CargarSinPajaros();
        // Input read in Update moves the ship in the next frame's FixedUpdate.
        Frames(10, "D");
        // Ten frames give nine steps of 5 × 0.02 = 0.1, so 0.9.
        Assert.Equal(0.9f, Nave().transform.position.x, 3);
        Assert.True(Bandera("movingright"));
        Frames(1);
        Assert.False(Bandera("movingright"));
        Frames(4, "A");
        // The keyless frame still takes the last D step, to 1.0; four A frames then take three
        // steps back, to 0.7.
        Assert.Equal(0.7f, Nave().transform.position.x, 3);
        Assert.True(Bandera("moveingleft"));
        Frames(1);
        Assert.False(Bandera("moveingleft"));
    }

    [Fact]
    public void NaveDispara()
    {
        CargarSinPajaros();
        // 20 idle frames pass 0.4 s, more than the 0.3 s TiempoEsperaLaser, so the first shot
        // appears at once, 0.5 above the ship.
        Frames(20);
        Frames(1, "Fire1");
        Assert.Equal(-3f, Assert.Single(Activos<laser1>()).transform.position.y, 3);
        // 0.3 s is 15 frames: after 14 more held frames there is still one laser, and within three
        // more a second.
        Frames(13, "Fire1");
        Assert.Single(Activos<laser1>());
        Frames(3, "Fire1");
        Assert.Equal(2, Activos<laser1>().Length);
    }

    [Fact]
    public void NaveRecibeDaño()
    {
        CargarSinPajaros();
        for (int vidas = 2; vidas >= 0; vidas--)
        {
            // At y −3.1 the laser, 0.2 tall, is 0.4 from the ship's centre: inside the 0.7-tall
            // trigger box, whose limit is (0.7 + 0.2) / 2 = 0.45, but outside the 0.5-tall solid
            // box, limit 0.35, so the trigger is met first.
            Poner(laserPool2.Instance.RequestLaser(), 0, -3.1f);
            Frames(1);
            Assert.Equal(vidas, Leer<int>(Nave(), "vidas"));
            Assert.Equal(vidas > 0, Bandera("invulnerable"));
            if (vidas > 0)
            {
                Poner(laserPool2.Instance.RequestLaser(), 0, -3.1f);
                // A laser met while invulnerable costs no life; the 150 frames, 3 s, also let the
                // next round's hit count.
                Frames(150);
                Assert.Equal(vidas, Leer<int>(Nave(), "vidas"));
            }
        }
        Assert.True(Bandera("isDie"));
    }

    [Fact]
    public void NaveMuereYReiniciaLaEscena()
    {
        CargarSinPajaros();
        nave muerta = Nave();
        Juego.Campo(muerta, "vidas").SetValue(muerta, 0);
        Frames(2);
        // True through the engine's ==, which treats a destroyed object as null though the
        // reference remains.
        Assert.True(muerta == null);
        Assert.Equal(3, Leer<int>(Nave(), "vidas"));
        Frames(20);
        Frames(1, "Fire1");
        Assert.Single(Activos<laser1>());
    }

    [Fact]
    public void PajaroPatrulla()
    {
        Juego.Cargar();
        Frames(30);
        Transform pajaro = GameObject.Find("pajaro(Clone)").transform;
        pajaro.position = new Vector3(-7.95f, 3f, 0);
        Frames(2);
        Assert.Equal((-8f, 3.5f), (pajaro.position.x, pajaro.position.y));
        Frames(1);
        Assert.Equal(-7.9f, pajaro.position.x, 3);
        pajaro.position = new Vector3(7.95f, 3.5f, 0);
        Frames(3);
        Assert.Equal(7.9f, pajaro.position.x, 3);
    }

    [Fact]
    public void PajaroDispara()
    {
        Juego.Cargar();
        FramesHasta<laser2>(1);
        Vector3 pajaro = GameObject.Find("pajaro(Clone)").transform.position;
        Transform laser = Activos<laser2>()[0].transform;
        Assert.Equal((pajaro.x, pajaro.y - 0.5f), (laser.position.x, laser.position.y));
        Assert.Equal(25, FramesHasta<laser2>(2));
        // 25 frames of 0.02 s match framerateShoot 0.5; the first laser, starting 0.5 below the
        // bird, has dropped 25 × 0.1 = 2.5 more, to 3 below.
        Assert.Equal(pajaro.y - 3f, laser.position.y, 3);
    }

    [Fact]
    public void PajaroRecibeDañoYMuere()
    {
        Juego.Cargar();
        FramesHasta<pajaro>(1);
        pajaro pajaro = Activos<pajaro>()[0];
        for (int vidas = 2; vidas >= 0; vidas--)
        {
            Poner(laserPool1.Instance.RequestLaser(), pajaro.transform.position.x, 3.5f);
            Frames(1);
            Assert.Equal(vidas, Leer<int>(pajaro, "vidas"));
        }
        Assert.True(pajaro == null);
    }

    [Fact]
    public void PajarosVuelven()
    {
        Juego.Cargar();
        Assert.InRange(FramesHasta<pajaro>(1), 25, 26);
        Vector3 posicion = Activos<pajaro>()[0].transform.position;
        Assert.Equal((MathF.Round(posicion.x), 3.5f), (posicion.x, posicion.y));
        Assert.InRange(posicion.x, -7, 6);
        Frames(50);
        Assert.Single(Activos<pajaro>());
        Object.Destroy(GameObject.Find("pajaro(Clone)"));
        Frames(1);
        Assert.InRange(FramesHasta<pajaro>(1), 24, 25);
    }

    [Fact]
    public void Laser1VuelveAlPool()
    {
        CargarSinPajaros();
        GameObject laser = Poner(laserPool1.Instance.RequestLaser(), 0, 4.5f);
        Frames(1);
        // 4.6 is still clear of the wall at y 5: they overlap only when 5 − y < (0.5 + 0.2) / 2 =
        // 0.35, which the next step, to 4.7, reaches.
        Assert.Equal(4.6f, laser.transform.position.y, 3);
        Frames(1);
        Assert.False(laser.activeSelf);
        laser = Poner(laserPool1.Instance.RequestLaser(), 3, -0.35f);
        GameObject enemigo = Poner(laserPool2.Instance.RequestLaser(), 3, 0);
        Frames(1);
        // The lasers start 0.35 apart, more than (0.2 + 0.2) / 2 = 0.2; one frame moves each 0.1
        // toward the other, to 0.15 apart, so they meet and only laser1 goes back.
        Assert.Equal((false, true), (laser.activeSelf, enemigo.activeSelf));
    }

    [Fact]
    public void Laser2VuelveAlPool()
    {
        CargarSinPajaros();
        GameObject laser = Poner(laserPool2.Instance.RequestLaser(), 5, -4.5f);
        Frames(1);
        Assert.Equal(-4.6f, laser.transform.position.y, 3);
        Frames(1);
        Assert.False(laser.activeSelf);
        // Met by the ship's solid box while it is not invulnerable, then while it is.
        laser = Poner(laserPool2.Instance.RequestLaser(), 0, -3.2f);
        Frames(1);
        Assert.False(laser.activeSelf);
        laser = Poner(laserPool2.Instance.RequestLaser(), 0, -3.1f);
        Frames(2);
        Assert.True(laser.activeSelf);
    }

    [Fact]
    public void PoolReutilizaYCrece()
    {
        CargarSinPajaros();
        laserPool1 pool = laserPool1.Instance;
        List<GameObject> lista = Leer<List<GameObject>>(pool, "laserList");
        Assert.Equal(10, lista.Count);
        Assert.All(lista, l => Assert.True(!l.activeSelf && l.transform.parent == pool.transform));
        Assert.Same(lista[0], pool.RequestLaser());
        Assert.True(lista[0].activeSelf);
        lista.ForEach(l => l.SetActive(true));
        GameObject nuevo = pool.RequestLaser();
        // With all ten active, a request adds an eleventh at index 10.
        Assert.Same(lista[10], nuevo);
        GameObject otro = new GameObject("otro");
        otro.AddComponent<laserPool1>();
        otro.SetActive(true);
        Frames(1);
        Assert.True(otro == null);
        Assert.Same(pool, laserPool1.Instance);
    }

    [Fact]
    public void ContadorDeFps()
    {
        CargarSinPajaros();
        TextWriter consola = Console.Out;
        StringWriter salida = new StringWriter();
        // GUI.Label and Debug.Log write to standard output in this engine, so the counter's text
        // is caught here, while Jugar's lines are returned, not printed.
        Console.SetOut(salida);
        Frames(2, "Return");
        Frames(1);
        Frames(1, "Return");
        GameObject.Find("fps").GetComponent<fps>().cambiarbool();
        Frames(1);
        Console.SetOut(consola);
        Assert.Equal(50, Application.targetFrameRate);
        Assert.Equal("3.8 ms (263 fps)\n5.4 ms (185 fps)\n6.9 ms (145 fps)\n9.4 ms (107 fps)\n", salida.ToString());
    }
}
