/*
 * Base for one page in a MenuManager's menus list; manager must be set before isViewing or
 * GetIndex is used, and subclasses override the empty hooks.
 */
using UnityEngine;

public abstract class Menu {
	public MenuManager manager;

	public Game game {
		get {
			return Game.current;
		}
	}
	
	public bool isViewing {
		get {
			return manager.currentMenu == this;
		}
	}
	
	public int GetIndex() {
		return manager.menus.IndexOf( this );
	}
	
	public virtual void OnSwitchTo() {
		
	}
	
	public virtual void OnSwitchFrom() {
		
	}
	
	public virtual void Update() {
		
	}
	
	public virtual void OnGUI() {
		
	}
}
