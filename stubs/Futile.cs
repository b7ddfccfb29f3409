// Stand-in for the game host: the Futile sprite library as src/ calls it. Nodes keep their
// values and their place in a container; nothing is drawn.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class Futile
{
    public static readonly FAtlasManager atlasManager = new FAtlasManager();
}

public class FAtlasManager
{
    // The game's own elements that src/ names, known from the start.
    private readonly HashSet<string> elements = new HashSet<string>
    {
        "pixel", "Futile_White", "playerStandingSymbol", "Menu_Symbol_Clear_All",
        "buttonCrossA", "buttonCrossB", "Sandbox_ClearAll", "smallKarma9-9", "buttonCircleA",
        "buttonCircleB", "karmaRing", "karmaRingReinforced", "Menu_Subtle_Slider_Nob",
        "smallEmptyCircle", "buttonSquareA", "buttonSquareB", "Multiplayer_Bones", "Multiplayer_Star",
        "Symbol_Rock", "Symbol_Spear", "Symbol_Pearl", "Symbol_StunBomb", "Multiplayer_Arrow",
        "Sandbox_QuestionMark", "Sandbox_SmallQuestionmark"
    };

    public bool HasElement(string elementName) => elements.Contains(elementName);

    /// <summary>
    /// Loads "path.png" from the folder of an active mod, and names the element after path.
    /// </summary>
    public void LoadImage(string imagePath)
    {
        foreach (ModManager.Mod mod in ModManager.ActiveMods)
        {
            if (File.Exists(Path.Combine(mod.path, imagePath + ".png")))
            {
                elements.Add(imagePath);
                return;
            }
        }
        throw new FileNotFoundException($"Futile: no image {imagePath}.png in an active mod's folder");
    }
}

public class FShader
{
    public readonly string name;

    public FShader(string name)
    {
        this.name = name;
    }
}

public enum FLabelAlignment
{
    Center,
    Left,
    Right
}

public class FNode
{
    public float x;
    public float y;
    public float rotation;
    public float scaleX = 1f;
    public float scaleY = 1f;
    public bool isVisible = true;
    public FContainer container;

    public void SetPosition(Vector2 newPosition) => SetPosition(newPosition.x, newPosition.y);

    public void SetPosition(float newX, float newY)
    {
        x = newX;
        y = newY;
    }

    public Vector2 GetPosition() => new Vector2(x, y);

    public void RemoveFromContainer()
    {
        container?.children.Remove(this);
        container = null;
    }
}

public class FContainer : FNode
{
    public readonly List<FNode> children = new List<FNode>();

    public void AddChild(FNode node)
    {
        node.RemoveFromContainer();
        children.Add(node);
        node.container = this;
    }
}

public class FSprite : FNode
{
    public string element;
    public Color color = Color.white;
    public float alpha = 1f;
    public float width;
    public float height;
    public FShader shader;
    public Vector2 anchor = new Vector2(0.5f, 0.5f);

    public FSprite(string elementName, bool quadType = true)
    {
        SetElementByName(elementName);
    }

    /// <summary>
    /// Fails for a name that is neither one of the game's elements nor a loaded image.
    /// </summary>
    public void SetElementByName(string elementName)
    {
        if (!Futile.atlasManager.HasElement(elementName))
        {
            throw new ArgumentException($"Futile: no element named {elementName}");
        }
        element = elementName;
    }

    public void SetAnchor(Vector2 newAnchor) => anchor = newAnchor;
}
