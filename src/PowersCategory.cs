/*
 * Stores a category's displayed title, power grid and slug; the setters return this instance so
 * calls can be chained.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PowersCategory : MonoBehaviour {
	public Text title;
	public GridLayoutGroup availablePowers;

	/// <summary>
	/// Set only through SetSlug.
	/// </summary>
	private string slug;

	public PowersCategory SetTitle(string title) {
		this.title.text = title;
		return this;
	}

	public PowersCategory SetSlug(string slug) {
		this.slug = slug;
		return this;
	}

	public string GetSlug() {
		return slug;
	}
}
