// Does the editor's part: builds the scene "Juego" from the scripts in src/, with the values a
// scene file would hold, and plays it one frame per line of keys read from standard input.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

public static class Juego
{
    /// <summary>
    /// Counts the frames played; it is raised before each line is built, so the first line reads
    /// frame 1, and Cargar never resets it.
    /// </summary>
    private static int frame;
    private static nave jugador;

    /// <summary>
    /// Each input line is one frame: it is split on spaces with empty entries dropped, so an empty
    /// line plays a frame with no keys, and the end of input ends the loop.
    /// </summary>
    public static void Main()
    {
        Cargar();
        string linea;
        while ((linea = Console.ReadLine()) != null)
        {
            Console.WriteLine(Jugar(linea.Split(' ', StringSplitOptions.RemoveEmptyEntries)));
        }
    }

    public static void Cargar()
    {
        // The builder must be registered before loading, because LoadScene looks it up by name;
        // loading first destroys every current object, so each call gives a fresh scene.
        SceneManager.sceneBuilders["Juego"] = Construir;
        SceneManager.LoadScene("Juego");
    }

    // One frame with the keys held; then what the ship's death animation does, and the frame's line.
    public static string Jugar(params string[] teclas)
    {
        PlayerLoop.RunFrame(teclas);
        Animator animator = jugador.gameObject.GetComponent<Animator>();
        // Plays the death animation's part: once isDie is set, the ship's DestroyGameOvject flag
        // is raised after the frame that set it.
        if (animator.GetBool("isDie"))
        {
            jugador.DestroyGameOvject = true;
        }
        string linea = "frame " + ++frame + " nave " + (jugador ? Posicion(jugador.transform.position) : "-");
        foreach (string flag in new[] { "movingright", "moveingleft", "movingright1", "moveingleft1", "invulnerable", "isDie" })
        {
            // The short-circuit on jugador lists no flags once the ship is destroyed.
            linea += jugador && animator.GetBool(flag) ? " " + flag : "";
        }
        foreach (pajaro bird in Object.FindObjectsOfType<pajaro>())
        {
            linea += " | pajaro " + Posicion(bird.transform.position);
        }
        // Only lasers on active objects are counted, so those resting inactive in a pool are left
        // out.
        linea += " | laser1 " + Object.FindObjectsOfType<laser1>().Length + " laser2 " + Object.FindObjectsOfType<laser2>().Length;
        if (!jugador)
        {
            // The destroyed script's method can still be called because the C# object remains; it
            // runs after the line is built, so the line still shows the frame of death.
            jugador.reloadEscena();
        }
        return linea;
    }

    /// <summary>
    /// Gives null for an unknown name or for a private field declared in a base class.
    /// </summary>
    public static FieldInfo Campo(object objeto, string nombre) => objeto.GetType().GetField(nombre, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

    /// <summary>
    /// Invariant culture keeps the decimal point a dot on any machine; z is dropped.
    /// </summary>
    private static string Posicion(Vector3 position) => FormattableString.Invariant($"({position.x:0.00}, {position.y:0.00})");

    // Sets serialized fields by name, as the scene file holds them: name, value, name, value...
    private static T Poner<T>(T script, params object[] valores)
    {
        // Pairs are read two at a time: an odd count throws on the last name, an unknown name
        // throws on the null field, and each value needs the field's exact type, e.g. 5f for a
        // float, 3 for an int.
        for (int i = 0; i < valores.Length; i += 2)
        {
            Campo(script, (string)valores[i]).SetValue(script, valores[i + 1]);
        }
        return script;
    }

    private static GameObject Caja(string nombre, string tag, float x, float y, float ancho, float alto, bool trigger)
    {
        GameObject objeto = new GameObject(nombre);
        objeto.tag = tag;
        objeto.transform.position = new Vector3(x, y, 0);
        // The object is left inactive, so prefabs stay asleep until copied.
        Poner(objeto.AddComponent<BoxCollider2D>(), "size", new Vector2(ancho, alto), "isTrigger", trigger);
        return objeto;
    }

    private static GameObject Laser<T>(string nombre, bool trigger) where T : MonoBehaviour
    {
        GameObject laser = Caja(nombre, nombre, 0, 0, 0.1f, 0.2f, trigger);
        Poner(laser.AddComponent<T>(), "rigidbody2d", laser.AddComponent<Rigidbody2D>());
        return laser;
    }

    private static void Pool<T>(GameObject prefab) where T : MonoBehaviour
    {
        GameObject pool = new GameObject(typeof(T).Name);
        // Fields are set before SetActive because activation sends Awake and OnEnable, which would
        // otherwise find them unset.
        Poner(pool.AddComponent<T>(), "laserPrefab", prefab, "laserList", new List<GameObject>());
        pool.SetActive(true);
    }

    private static void Construir()
    {
        Pool<laserPool1>(Laser<laser1>("laser1", true));
        Pool<laserPool2>(Laser<laser2>("laser2", false));

        // The inactive bird prefab's 3 lives and 0.5 shot rate are copied into every clone.
        GameObject prfPajaro = Caja("pajaro", "Untagged", 0, 3.5f, 1, 0.5f, false);
        Poner(prfPajaro.AddComponent<pajaro>(), "vidas", 3, "framerateShoot", 0.5f);
        GameObject generador = new GameObject("GenerarPajaros");
        Poner(generador.AddComponent<GenerarPajaros>(), "PrfPajaro", prfPajaro);
        generador.SetActive(true);

        Caja("pared", "pared", 0, 5, 30, 0.5f, true).SetActive(true);
        Caja("pared2", "pared2", 0, -5, 30, 0.5f, true).SetActive(true);

        // A solid box, and a trigger a little larger, so that a laser2 meets the trigger first.
        GameObject objeto = Caja("nave", "Player", 0, -3.5f, 1, 0.5f, false);
        Poner(objeto.AddComponent<BoxCollider2D>(), "size", new Vector2(1.2f, 0.7f), "isTrigger", true);
        // The ship is activated only after all its fields are set, for the same reason as in Pool.
        jugador = Poner(objeto.AddComponent<nave>(), "velocidad", 5f, "TiempoEsperaLaser", 0.3f,
            "rigidbody2d", objeto.AddComponent<Rigidbody2D>(), "animator", objeto.AddComponent<Animator>());
        objeto.SetActive(true);

        GameObject contador = new GameObject("fps");
        Poner(contador.AddComponent<fps>(), "cantidadfps", 50, "color", new Color(1, 1, 1, 1));
        contador.SetActive(true);
    }
}
