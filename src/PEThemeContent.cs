/*
 * Builds one mini table per theme under this object and applies a theme's two circle colours to
 * every pocket. Start applies the saved theme. Turning a mini table's toggle on saves its index
 * and applies its theme.
 */
using UnityEngine;
using UnityEngine.UI;

public class PEThemeContent : MonoBehaviour
{
    public PETheme[] themes;
    public GameObject tablePrefab;
    public ToggleGroup group;
    public Transform pockets;

    void Start()
    {
        for (var i = 0; i < themes.Length; i++)
        {
            var table = Instantiate(tablePrefab, transform).GetComponent<PEMiniTable>();
            table.name = "theme" + i;
            table.theme = themes[i];
            table.SetTheme(themes[i], group, i);
            table.GetComponent<Toggle>().onValueChanged.AddListener(isOn =>
            {
                if (isOn) Choose(table);
            });
        }
        // The saved theme index must lie within themes, or this indexing throws.
        Apply(themes[PEGameSettings.instance.theme]);
    }

    void Choose(PEMiniTable table)
    {
        PEGameSettings.instance.theme = table.idx;
        Apply(table.theme);
    }

    void Apply(PETheme theme)
    {
        foreach (Transform pocket in pockets)
        {
            pocket.GetComponent<PEPocket>().SetColors(theme.circle_1, theme.circle_2);
        }
    }
}
