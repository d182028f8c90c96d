/*
 * Player chicken: it advances while the mouse button (or primary touch) is held, otherwise backs
 * up to the start of its leg and waits there; its avatar is the current chicken's prefab.
 */
using ChickenRoad.Const;
using UnityEngine;

public class ChickenMoverPlayer : ChickenMover
{
  //===============================================================================
  public override void OnInit()
	{		
	  transform.position = new Vector3(this.CurrPath.posFrom, 0, 0);
	  this.Speed = Settings.Instance.PlayerSpeed;

	  // The avatar is the entry whose charID equals Player.CurrentChicken.
	  CreateAvatar(GameController.Instance.ChickenData.Find(n => n.charID == Player.Instance.CurrentChicken).chikenPrefab, true);
	}
  //===============================================================================
  public override void OnControl()
  {
      var touch = Input.GetMouseButton(0);
        
        // Recomputed every frame, so a phoenix boost of 0 halts the player; god mode doubles the
        // speed.
        Speed = Settings.Instance.PlayerSpeed * Settings.Instance.PlayerSpeedBoost;
		if (Settings.Instance.GodMode)
			Speed *= 2;
		if (touch) {
		  MoveForward();
		} else if (IsBeginWP()) {
		  Stop();
		} else {
		  MoveBack();
		}
  }
}
