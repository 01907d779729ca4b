/*
 * Builds the inventory screen's item view and the two-slot backpack at run time under the object
 * that holds the inventory UI, then connects them through event assets. Buttons call methods on
 * the views, the views raise events, and the listeners registered at the end hand each event to
 * the inventory setter or the backpack. BuildInventory reads content, inventoryUI, viewItem,
 * backPack, backPackChanged and onAllDataLoaded, so it must run after those members are set.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The inventory screen's item view and the carried backpack: a slot's ViewItem shows the item,
/// Use consumes one, AddToBackPack moves one into the pack, and a pack slot's ViewPackItem and
/// PutBack move one back.
/// </summary>
public partial class GameScene
{
    /// <summary>
    /// The two extra buffer items that BuildInventory creates and registers in the master countable
    /// list.
    /// </summary>
    public Countable hasteItem, thornsItem;
    public InventoryItemDisplayer_Inventory itemView;
    public InventoryItemDisplayer_BackPack packItemView;
    public BackPackInventoryDisplayer packDisplayer;

    /// <summary>
    /// Each event asset is created once at field initialisation, so the views, slots and listeners
    /// all share the same instance.
    /// </summary>
    public readonly GameEvent_CountableUser viewPackItem = Content.Asset<GameEvent_CountableUser>("ViewPackItem"),
        removeCountableFromInventory = Content.Asset<GameEvent_CountableUser>("RemoveCountableFromInventory"),
        addCountableToInventory = Content.Asset<GameEvent_CountableUser>("AddCountableToInventory"),
        addCountableToBackPack = Content.Asset<GameEvent_CountableUser>("AddCountableToBackPack"),
        removeCountableFromBackPack = Content.Asset<GameEvent_CountableUser>("RemoveCountableFromBackPack");

    private void BuildInventory()
    {
        Content c = content;
        // The screen is the parent of the inventory UI's parentObject; both item views and the
        // pack are built under it.
        GameObject inventory = inventoryUI.parentObject.transform.parent.gameObject;

        // Two more buffer kinds, so that a third kind can meet the pack's two-kind limit.
        hasteItem = Content.Item(Content.Text("Haste"), InventoryItemType.Buffer, true);
        thornsItem = Content.Item(Content.Text("Thorns"), InventoryItemType.Buffer, true);
        // Registered beside Content's five countables, making four Buffer kinds in all.
        c.allData.countables.AddRange(new[] { hasteItem, thornsItem });

        itemView = Child(inventory, "ItemView", typeof(RectTransform)).AddComponent<InventoryItemDisplayer_Inventory>();
        ItemTexts(itemView, "Item");
        itemView.addToBackPack = ItemButton(itemView.gameObject, "AddToBackPack", itemView.OnAddToBackPackButton);
        itemView.useItem = ItemButton(itemView.gameObject, "Use", itemView.OnUseItem);
        ItemButton(itemView.gameObject, "CloseItem", () => itemView.DisplayerActivity(false));
        itemView.removeCountableFromInventory = removeCountableFromInventory;
        itemView.addCountableToBackPack = addCountableToBackPack;
        // Hidden until viewItem is raised; the two listeners below set its data and then show it.
        itemView.gameObject.SetActive(false);
        Listen(viewItem, itemView.SetDropData);
        Listen(viewItem, item => itemView.DisplayerActivity(true));

        GameObject pack = Child(inventory, "BackPack", typeof(RectTransform));
        packDisplayer = pack.AddComponent<BackPackInventoryDisplayer>();
        packDisplayer.backPackInterface = backPack;
        // Two slots, which BackPackInventoryDisplayer redraws when the pack changes; each slot's
        // viewItem event is viewPackItem, so clicking a pack slot opens the pack view rather than
        // the inventory view.
        for (int i = 0; i < 2; i++)
        {
            InventorySlot slot = Child(pack, "PackSlot", typeof(RectTransform)).AddComponent<InventorySlot>();
            slot.countableImage = Child(slot.gameObject, "PackIcon", typeof(RectTransform)).AddComponent<Image>();
            slot.countText = Child(slot.gameObject, "PackCount", typeof(RectTransform)).AddComponent<TextMeshProUGUI>();
            slot.viewItemButton = ItemButton(slot.gameObject, "ViewPackItem", slot.OnClick);
            slot.viewItem = viewPackItem;
            packDisplayer.items.Add(slot);
        }

        // The pack's own item view, whose button returns one item to the inventory.
        packItemView = Child(pack, "PackItemView", typeof(RectTransform)).AddComponent<InventoryItemDisplayer_BackPack>();
        ItemTexts(packItemView, "PackItem");
        packItemView.putBackToInventory = ItemButton(packItemView.gameObject, "PutBack", packItemView.OnPutBackButton);
        ItemButton(packItemView.gameObject, "ClosePackItem", () => packItemView.DisplayerActivity(false));
        packItemView.removeCountableFromBackPack = removeCountableFromBackPack;
        packItemView.addCountableToInventory = addCountableToInventory;
        // Hidden until viewPackItem is raised, when the listeners below fill it and show it.
        packItemView.gameObject.SetActive(false);
        Listen(viewPackItem, packItemView.SetDropData);
        Listen(viewPackItem, item => packItemView.DisplayerActivity(true));

        // Routes each view event to the object that changes counts: inventory events to the
        // inventory setter, pack events to the backpack.
        Listen(removeCountableFromInventory, inventorySetter.SpendCountable);
        Listen(addCountableToInventory, inventorySetter.AddCountable);
        Listen(addCountableToBackPack, backPack.AddItemToPack);
        Listen(removeCountableFromBackPack, backPack.RemoveItemFromPack);
        // Redraws the pack slots whenever the backpack reports a change.
        Listen(backPackChanged, packDisplayer.OnBackPackInventoryChanged);
        // Once the saved pack is loaded, the menu stage's activation redraws the pack slots.
        Listen(onAllDataLoaded, packDisplayer.GameStarted);
    }

    /// <summary>The name, description and image of an item view, and the objects it acts through.</summary>
    private void ItemTexts(InventoryItemDisplayer view, string prefix)
    {
        view.itemName = Child(view.gameObject, prefix + "Name", typeof(RectTransform)).AddComponent<TextMeshProUGUI>();
        view.itemDescription = Child(view.gameObject, prefix + "Description", typeof(RectTransform)).AddComponent<TextMeshProUGUI>();
        view.itemImage = Child(view.gameObject, prefix + "Image", typeof(RectTransform)).AddComponent<Image>();
        view.inventorySetter = inventorySetter;
        view.backPackInterface = backPack;
    }

    /// <summary>
    /// Creates the button as a named child of parent, adds onClick with AddPersistentListener, and
    /// returns the button so a view can keep it.
    /// </summary>
    private static Button ItemButton(GameObject parent, string name, UnityAction onClick)
    {
        Button button = Child(parent, name, typeof(RectTransform)).AddComponent<Button>();
        button.onClick.AddPersistentListener(onClick);
        return button;
    }
}
