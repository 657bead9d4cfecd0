/*
 * Holds a 2D scene made of six stacked layer nodes and a camera whose view can be zoomed. Sprites
 * go into or out of a layer by a one-letter code. Build attaches the layers to the scene, and
 * reset empties them and detaches them again. Every zoom method aims the camera the same way: the
 * view height is the zoomed height and the center is half the zoomed size. screen keeps the
 * unzoomed size for zoom_reset.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace RALRALOR
{
	public class GALTATRA_Scene2D : Scene
	{

		public Node Background = new Node() ;
		public Node World = new Node() ;
		public Node EffectsLayer = new Node() ;
		public Node Foreground = new Node() ;
		public Node Curtains = new Node() ;
		public Node Interface = new Node() ;

		private Camera2D camera;

		/// <summary>
		/// Unzoomed size as width then height; the constructor keeps the caller's array itself
		/// here, not a copy.
		/// </summary>
		public float[] screen = new float[] {960f, 544f};
		private float[] screen_zoom = new float[]{960f, 544f};
		private bool zoom = false;
			
		public GALTATRA_Scene2D (float [] screen)
		{
			this.screen = screen;
			// A copy, so that zoom changes never touch screen, which zoom_reset restores from.
			this.screen_zoom = (float[])this.screen.Clone();
			camera = Camera as Camera2D;
			// Only screen[1] sets the view height, and screen[0] only moves the center. For 960 by
			// 544 the center is (480, 272), which puts the bottom edge of the view at y = 0.
			camera.SetViewFromHeightAndCenter (screen[1], new Vector2 (screen[0], screen[1]) / 2);

		}

		public void addChild(String ident, String layer, ref ASprite obj){
			switch (layer) {
			case "b":
				Background.AddChild (obj);
				break;
			case "w":
				World.AddChild (obj);
				break;
			case "e":
				EffectsLayer.AddChild (obj);
				break;
			case "f":
				Foreground.AddChild (obj);
				break;
			case "c":
				Curtains.AddChild (obj);
				break;
			case "i":
				Interface.AddChild (obj);
				break;
			}
		}
		/// <summary>
		/// Takes obj out of the layer that the code names, as addChild puts it in; any other code removes nothing.
		/// </summary>
		public void remChild(String layer, ref ASprite obj){
			switch (layer) {
			case "b":
				Background.RemoveChild (obj, true);
				break;
			case "w":
				World.RemoveChild (obj, true);
				break;
			case "e":
				EffectsLayer.RemoveChild (obj, true);
				break;
			case "f":
				Foreground.RemoveChild (obj, true);
				break;
			case "c":
				Curtains.RemoveChild (obj, true);
				break;
			case "i":
				Interface.RemoveChild (obj, true);
				break;
			}
		}
		/// <summary>
		/// Layers are added in this order, so later ones are drawn over earlier ones and Interface
		/// lies on top.
		/// </summary>
		public void Build(){
			AddChild (Background);
			AddChild (World);
			AddChild (EffectsLayer);
			AddChild (Foreground);
			AddChild (Curtains);
			AddChild (Interface);
		}
		public void reset(){
			reset_Background ();
			reset_World ();
			reset_Effects ();
			reset_Foreground ();
			reset_Curtains ();
			reset_Interface ();
			// Once the layers are emptied they are also detached from the scene, so Build must run
			// again before anything in them shows.
			RemoveAllChildren (true);
		}
		public void reset_Background(){
			Background.RemoveAllChildren (true);
		}
		public void reset_World(){
			World.RemoveAllChildren (true);
		}
		public void reset_Effects(){
			EffectsLayer.RemoveAllChildren (true);
		}
		public void reset_Foreground(){
			Foreground.RemoveAllChildren (true);
		}
		public void reset_Curtains(){
			Curtains.RemoveAllChildren (true);
		}

		public void reset_Interface(){
			Interface.RemoveAllChildren (true);
		}
		/// <summary>
		/// Shrinks both sizes by step and re-aims the camera; a smaller height shows less of the
		/// world. With step 10 from 960 by 544, the height becomes 534 and the center (475, 267).
		/// </summary>
		public void zoom_in(int step){
			screen_zoom [0] -= step;
			screen_zoom [1] -= step;
			zoom = true;
			camera.SetViewFromHeightAndCenter (screen_zoom [1], new Vector2 (screen_zoom [0], screen_zoom [1]) / 2);
		}
		public void zoom_out(int step){
			screen_zoom [0] += step;
			screen_zoom [1] += step;
			zoom = true;
			camera.SetViewFromHeightAndCenter (screen_zoom [1], new Vector2 (screen_zoom [0], screen_zoom [1]) / 2);
		}
		public void zoom_reset(){
			screen_zoom = (float[])screen.Clone();
			zoom = false;
			camera.SetViewFromHeightAndCenter (screen[1], new Vector2 (screen[0], screen[1]) / 2);
		}
		public float[] get_zoom(){
			return screen_zoom;
		}
		/// <summary>
		/// Keeps the given array rather than a copy, so later zoom_in or zoom_out calls also change
		/// the caller's array.
		/// </summary>
		public void set_zoom(float [] zoom){
			screen_zoom = zoom;
			this.zoom = true;
			camera.SetViewFromHeightAndCenter (screen_zoom [1], new Vector2 (screen_zoom [0], screen_zoom [1]) / 2);
		}
		/// <summary>
		/// True after any zoom_in, zoom_out or set_zoom, even if the size has come back to screen;
		/// only zoom_reset sets it false.
		/// </summary>
		public bool is_zoom(){
			return zoom;
		}
	}
}
