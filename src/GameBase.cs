/*
 * Runs one round of a side-scrolling bounce game on GameEngine2D, keeping its state mostly in
 * static fields that terminate resets. startGame splits a comma-separated level string, builds the
 * player, the hidden pause overlay, the time bar and the background into a GALTATRA_Scene2D, then
 * remPause schedules TickGame every frame and TickBottom once per second. TickBottom shifts the
 * obstacles left and spawns at most one per level entry, while TickGame applies gravity and input
 * to the player, checks collisions and edge reflections, and counts play time. A lethal obstacle
 * or too quick an edge touch loses, and passing AppMain.level_time wins. Either way an end sprite
 * is shown and WaitForExit waits for input to call terminate.
 */
using System;
using System.Collections.Generic;

using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Audio;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;

using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace RALRALOR
{
    public class GameBase
    {
        /// <summary>
        /// One frame at 60 frames per second, in seconds.
        /// </summary>
        private const float SingleFrame = 1 / 60.0f;
        /// <summary>
        /// Screen width at index 0 and height at index 1, as passed to the constructor; used for
        /// all layout.
        /// </summary>
        static private float[] screen;
        /// <summary>
        /// Width and height of the playing area below the time bar, computed in startGame after
        /// make_score has created the label it depends on.
        /// </summary>
        static private float[] play_screen;

        static private GALTATRA_Scene2D scene;

        private ASprite play;
        private ASprite quit;

        private ASprite player;

        private static bool run = false;
        private static bool pause = false;

        /// <summary>
        /// Comma-split level string: index 1 is parsed as an int for the high-score call, index 3
        /// is the background texture key, and entries from counter_start on are obstacle codes.
        /// </summary>
        static private string[] level_vals;
        /// <summary>
        /// UtcNow ticks of the last edge reflection, compared in TickGame against the next one.
        /// </summary>
        private long last_touch;
        /// <summary>
        /// Elapsed play seconds, rounded to three decimals each frame.
        /// </summary>
        private double playtime;

        /// <summary>
        /// Obstacles currently in the scene; only these are moved by move_sprites and tested for
        /// collisions.
        /// </summary>
        static private List<ASprite> sprites = new List<ASprite>();

        /// <summary>
        /// Passed to reflectInside; index 2 is overwritten every frame with the combined bounce of
        /// player and touched obstacle.
        /// </summary>
        static private float[] screen_bounce = { 0.5f, 0.5f, 1, 0.001f };

        private Label score_label;

        /// <summary>
        /// Index of the first obstacle code in level_vals, since entries 0 to 3 hold other level
        /// data.
        /// </summary>
        static private int counter_start = 4;
        /// <summary>
        /// Index of the next level entry TickBottom reads.
        /// </summary>
        static private int counter = counter_start;

        static private bool motion_use = true;

        #region tick-Functions

        /// <summary>
        /// Scheduled once per second by remPause, so each level entry is one second of scrolling.
        /// Codes 0, 1 and 2 spawn pads with bounce 1.2, 1.1 and 0.9; e1 to e3 and f1 spawn
        /// obstacles with bounce -1, which TickGame treats as lethal. Any other code spawns nothing
        /// but still uses up its second, leaving a gap.
        /// </summary>
        private void TickBottom(float dt)
        {
            move_sprites(dt);

            switch (level_vals[counter])
            {
                case "0":
                    ASprite b0 = new ASprite(TextureContainer.TexturDatabase["/Application/assets/sprites/game.png"], 8, 8);
                    b0.AddAnimation("idl", 0, 3, 1.0f, true);
                    b0.SetAnimation("idl");
                    b0.bounce = 1.2f;
                    add_bottom(b0);
                    break;
                case "1":
                    ASprite b1 = new ASprite(TextureContainer.TexturDatabase["/Application/assets/sprites/game.png"], 8, 8);
                    b1.AddAnimation("idl", 3, 6, 1.0f, true);
                    b1.SetAnimation("idl");
                    b1.bounce = 1.1f;
                    add_bottom(b1);
                    break;
                case "2":
                    ASprite b2 = new ASprite(TextureContainer.TexturDatabase["/Application/assets/sprites/game.png"], 8, 8);
                    b2.AddAnimation("idl", 6, 9, 1.0f, true);
                    b2.SetAnimation("idl");
                    b2.bounce = 0.9f;
                    add_bottom(b2);
                    break;
                case "e1":
                    ASprite b3 = new ASprite(TextureContainer.TexturDatabase["/Application/assets/sprites/game.png"], 8, 8);
                    b3.AddAnimation("idl", 9, 12, 1.0f, true);
                    b3.SetAnimation("idl");
                    b3.bounce = -1;
                    // e1 is the same kind of obstacle stretched to 1.5 times its height.
                    b3.scale(1.0f, 1.5f);
                    add_bottom(b3);
                    break;
                case "e2":
                    ASprite b4 = new ASprite(TextureContainer.TexturDatabase["/Application/assets/sprites/game.png"], 8, 8);
                    b4.AddAnimation("idl", 12, 15, 1.0f, true);
                    b4.SetAnimation("idl");
                    b4.bounce = -1;
                    add_bottom(b4);
                    break;
                case "e3":
                    ASprite b5 = new ASprite(TextureContainer.TexturDatabase["/Application/assets/sprites/game.png"], 8, 8);
                    b5.AddAnimation("idl", 15, 18, 1.0f, true);
                    b5.SetAnimation("idl");
                    b5.bounce = -1;
                    add_bottom(b5);
                    break;
                case "f1":
                    ASprite b6 = new ASprite(TextureContainer.TexturDatabase["/Application/assets/sprites/game.png"], 8, 8);
                    b6.AddAnimation("idl", 42, 45, 1.0f, true);
                    b6.SetAnimation("idl");
                    b6.bounce = -1;
                    // f1 is placed three of its own heights below the top of the play area, while
                    // every other spawn sits at y 0.
                    add_bottom(b6, play_screen[1] - b6.bounds.Max.Y * 3);
                    break;
            }

            // After the last entry the level loops back to counter_start: with 7 entries counter
            // runs 4, 5, 6, 4, 5, ...
            ++counter;

            if (!(counter < level_vals.Length))
                counter = counter_start;

        }

        /// <summary>
        /// Per-frame step: input, gravity, movement, collisions, edge reflection, then the clock.
        /// Each early return after a loss skips the time update for that frame.
        /// </summary>
        private void TickGame(float dt)
        {
            long now = DateTime.UtcNow.Ticks;

            handle_input(dt);
            // Gravity is applied through fv.fa like the input forces, each divided by dt.
            player.fv.fa(new Vector3(0, -9.8f / dt, 0));
            //! move player
            player.Position = player.move_by_fv(dt).Xy; // for Vector3

            // Stays 1 when nothing is touched; if several obstacles overlap the player, the last
            // one in the list sets it.
            float player_bounce = 1;

            //! kolliosions abfrage
            for (int i = 0; i < sprites.Count; ++i)
                if (sprites[i].isColliding(player))
                {
                    // A negative bounce ends the round at once.
                    if (sprites[i].bounce < 0)
                    {
                        gameOver(sprites[i].bounce);
                        return;
                    }
                    player_bounce = sprites[i].bounce;
                }

            // Example: a ball with bounce 0.8 on a 1.2 pad reflects with 0.8 × 1.2 = 0.96.
            screen_bounce[2] = player.bounce * player_bounce;
            if (player.reflectInside(new Vector2(0, 0), new Vector2(play_screen[0], play_screen[1]), screen_bounce))
            {
                // Two reflections less than half a second apart count as a loss; now was taken
                // before input and movement in this frame.
                if (new TimeSpan(now - last_touch).TotalSeconds < 0.5)
                {
                    gameOver(0);
                    return;
                }
                last_touch = DateTime.UtcNow.Ticks;

                //! sounds
                if (player_bounce == 1)
                    SoundSystem.Play("/Application/assets/sounds/eq.wav");
                else if (player_bounce == 1.1f || player_bounce == 1.2f)
                    SoundSystem.Play("/Application/assets/sounds/plus.wav");
                else if (player_bounce == 0.9f)
                    SoundSystem.Play("/Application/assets/sounds/sub.wav");
            }

            playtime += dt;
            playtime = System.Math.Round(playtime, 3);

            // On a win the time is clamped to level_time, so terminate reports exactly the limit.
            if (playtime > AppMain.level_time)
            {
                gewonnen();
                playtime = AppMain.level_time;
                score_label.Text = "Time:" + playtime + "'";
                return;
            }
            else
                score_label.Text = "Time:" + playtime + "'";

        }

        #endregion tick-Functions

        #region public-methods

        /// <summary>
        /// Stores the screen size in the shared static field and starts the Director with an empty
        /// scene until startGame replaces it.
        /// </summary>
        public GameBase(float[] screen_size)
        {
            screen = screen_size;
            Director.Instance.RunWithScene(new Scene(), true);
        }

        /// <summary>
        /// Order matters: make_score creates score_label, whose height sets play_screen, which
        /// make_background needs to scale the background. Example: screen height 544 with a
        /// character height of 20 gives a play height of 544 − 20 + 1 = 525.
        /// </summary>
        public void startGame(string level, ShopEvt.MyProduct ball, bool motion)
        {
            level_vals = level.Split(',');
            run = true;
            playtime = 0;
            motion_use = motion;
            scene = new GALTATRA_Scene2D(screen);

            make_player(ball);
            make_interface();
            make_score();

            play_screen = new float[]{ screen[0], screen[1] - score_label.CharWorldHeight + 1 } ;
            make_background();

            scene.Build();
            // One update and render builds the scene before the 4-second cross-fade starts;
            // remPause schedules the ticks first, so play runs during the fade.
            Director.Instance.Update();
            Director.Instance.Render();
            remPause();
            Director.Instance.ReplaceScene(new TransitionCrossFade(scene) {
                Duration = 4.0f,
                Tween = (x) => Sce.PlayStation.HighLevel.GameEngine2D.Base.Math.PowEaseOut(x, 4)
            });
        }

        /// <summary>
        /// Reports playtime and the level number from level_vals[1], sets AppMain.akt_ui to 0, then
        /// stops every scheduled callback and resets the static state so the next startGame starts
        /// fresh.
        /// </summary>
        public void terminate()
        {
            AppMain.update_hs(playtime,Convert.ToInt32(level_vals[1]));
            AppMain.akt_ui = 0;
            AppMain.lastTime = DateTime.UtcNow.Ticks;
            Scheduler.Instance.UnscheduleAll();
            sprites = new List<ASprite>();
            counter = counter_start;
            run = false;
            pause = false;
            scene.Cleanup();
            Director.Instance.ReplaceScene(new Scene());
        }

        public void handle_motion(ref MotionData motionData, float dt)
        {
            // Tilt within ±0.1 is ignored; beyond that it adds a sideways force of 5 × X / dt.
            if (motionData.Acceleration.X < -0.1 || motionData.Acceleration.X > 0.1)
                player.fv.fa(new Vector3(motionData.Acceleration.X * 5 / dt, 0, 0));
        }

        #endregion public-methods

        #region private-methods

        /// <summary>
        /// Clears the interface layer and shows an animated end sprite: "win" uses the 3 by 3 win
        /// sheet with 9 frames, any other type the 3 by 2 dead sheet with 6 frames, each with its
        /// sound.
        /// </summary>
        private void make_wait_for(string type)
        {
            scene.reset_Interface();
            ASprite end_sprite;
            if (type == "win")
            {
                end_sprite = new ASprite(TextureContainer.TexturDatabase["/Application/assets/sprites/win.png"], 3, 3);
                end_sprite.AddAnimation("idle", 0, 9, 1.0f, true);
                SoundSystem.Play("/Application/assets/sounds/win.wav");
            }
            else
            {
                end_sprite = new ASprite(TextureContainer.TexturDatabase["/Application/assets/sprites/dead.png"], 3, 2);
                end_sprite.AddAnimation("idle", 0, 6, 1.0f, true);
                SoundSystem.Play("/Application/assets/sounds/loose.wav");
            }

            end_sprite.SetAnimation("idle");
            // Each factor divides half the play width by the sprite's current extent on that axis.
            end_sprite.scale((play_screen[0] / 2) / end_sprite.bounds.Max.X , (play_screen[0] / 2) / end_sprite.bounds.Max.Y);
            // Centres the sprite on the full screen using its bounds after scaling.
            end_sprite.Position = new Vector2(screen[0] / 2 - end_sprite.bounds.Max.X / 2, screen[1] / 2 - end_sprite.bounds.Max.Y / 2);
            scene.reset_Background();
            scene.Interface.AddChild(end_sprite);
        }

        /// <summary>
        /// Lose path: stops all scheduled callbacks, hides the player, cleans up and hides every
        /// obstacle, then shows the lose screen and leaves only WaitForExit running.
        /// </summary>
        private void gameOver(float en)
        {
            Scheduler.Instance.UnscheduleAll();
            player.Visible = false;
            for (int i = 0; i < sprites.Count; ++i)
            {
                sprites[i].Cleanup();
                sprites[i].Visible = false;
            }
            sprites = new List<ASprite>();
            make_wait_for("lose");
            scene.Interface.Visible = true;
            Scheduler.Instance.Schedule(scene, WaitForExit);
        }

        /// <summary>
        /// Win path, identical to gameOver except for the end screen.
        /// </summary>
        private void gewonnen()
        {
            Scheduler.Instance.UnscheduleAll();
            player.Visible = false;
            for (int i = 0; i < sprites.Count; ++i)
            {
                sprites[i].Cleanup();
                sprites[i].Visible = false;
            }
            sprites = new List<ASprite>();
            make_wait_for("win");
            scene.Interface.Visible = true;
            Scheduler.Instance.Schedule(scene, WaitForExit);
        }
        
        /// <summary>
        /// Puts the time label at the top of the screen over a translucent bar two units taller;
        /// TickGame overwrites the text every frame.
        /// </summary>
        private void make_score()
        {
            score_label = new Label();
            score_label.Text = "Score : ";
            score_label.HeightScale = 2.0f;
            score_label.Position = new Vector2(0, screen[1] - score_label.CharWorldHeight);
            score_label.Color = new Vector4(0f, 0f, 0f, 1f);
            ASprite score_bar = new ASprite(TextureContainer.TexturDatabase["/Application/assets/textures/milchglas.png"],1,1);
            score_bar.scale(screen[0], score_label.CharWorldHeight + 2);
            score_bar.Position = new Vector2(0, screen[1] - score_label.CharWorldHeight);
            scene.Foreground.AddChild(score_bar);
            scene.Foreground.AddChild(score_label);
        }

        /// <summary>
        /// Background texture comes from level entry 3 and is stretched to the play area.
        /// </summary>
        private void make_background()
        {
            ASprite background = new ASprite(TextureContainer.TexturDatabase[level_vals[3]], 1, 1);
            background.scale( play_screen[0] / background.bounds.Max.X , play_screen[1] / background.bounds.Max.Y );
            scene.Background.AddChild(background);
        }

        #region object-build

        /// <summary>
        /// Builds the pause overlay: a full-screen backdrop with quit at a quarter of the width and
        /// play at five eighths, hidden until setPause shows it.
        /// </summary>
        private void make_interface()
        {
            ASprite pause_backdrop = new ASprite(TextureContainer.TexturDatabase["/Application/assets/textures/milchglas.png"], 1, 1);
            pause_backdrop.scale(screen[0], screen[1]);
            play = new ASprite(TextureContainer.TexturDatabase["/Application/assets/sprites/game.png"], 8, 8);
            play.Position = new Vector2(screen[0] / 4 * 2.5f, screen[1] / 2);
            play.AddAnimation("idle", 56, 58, 1.0f, true);
            play.SetAnimation("idle");
            quit = new ASprite(TextureContainer.TexturDatabase["/Application/assets/sprites/game.png"], 8, 8);
            quit.Position = new Vector2(screen[0] / 4, screen[1] / 2);
            quit.AddAnimation("idle", 58, 60, 1.0f, true);
            quit.SetAnimation("idle");
            scene.Interface.AddChild(pause_backdrop);
            scene.Interface.AddChild(play);
            scene.Interface.AddChild(quit);
            scene.Interface.Visible = false;
        }

        /// <summary>
        /// Player animation frames, mass, scale and bounce all come from the chosen ball; it starts
        /// at the screen centre.
        /// </summary>
        private void make_player(ShopEvt.MyProduct ball)
        {
            player = new ASprite(TextureContainer.TexturDatabase["/Application/assets/sprites/game.png"], 8, 8);
            player.AddAnimation("idl", ball.min, ball.max, 1.0f, true);
            player.SetAnimation("idl");
            player.set_mass(ball.mass);
            player.scale(ball.scale, ball.scale);
            player.bounce = ball.bounce;
            player.Position = new Vector2(screen[0] / 2, screen[1] / 2);
            scene.Foreground.AddChild(player);
        }

        #endregion  object-build

        /// <summary>
        /// Runs every frame after a round ends; any touch, Circle or Cross calls terminate, which
        /// also unschedules this callback.
        /// </summary>
        private void WaitForExit(float dt)
        {
            GamePadData data = GamePad.GetData(0);
            Input2.TouchData touch = Input2.Touch00;
            if (touch.Down)
                terminate();
            else
                if ((data.Buttons & GamePadButtons.Circle) != 0 || (data.Buttons & GamePadButtons.Cross) != 0)
                    terminate();
        }

        //! legt ein objket in die untere leiste
        private void add_bottom(ASprite s, float yy = 0)
        {
            // New obstacles start at the right edge, their left side one sprite width in from the
            // screen width, so move_sprites can scroll them left.
            s.Position = new Vector2(screen[0] - s.bounds.Max.X, yy);
            sprites.Add(s);
            scene.AddChild(s);
        }

        /// <summary>
        /// Called from TickGame while playing and scheduled on its own while paused, so the pause
        /// controls keep working. A touch takes priority over the buttons, and a touch outside both
        /// pause buttons does nothing.
        /// </summary>
        private void handle_input(float dt)
        {
            GamePadData data = GamePad.GetData(0);
            Input2.TouchData touch = Input2.Touch00;
            MotionData mot = Motion.GetData(0);
            if (pause)
            {
                if (touch.Down)
                {
                    Vector2 touched = scene.Camera.NormalizedToWorld(Input2.Touch00.Pos);
                    if (play.isInside(touched))
                    {
                        remPause();
                    }
                    else if (quit.isInside(touched))
                    {
                        terminate();
                    }
                    else
                    {
                    }
                }
                else
                {
                    if ((data.Buttons & GamePadButtons.Circle) != 0)
                        remPause();
                    else if ((data.Buttons & GamePadButtons.Cross) != 0)
                        terminate();
                }
            }
            else
            {
                // XAxis gives −1 for right, so right yields +4 and left −4; analog input is scaled
                // the same way after the deadzone.
                float x = XAxis(data) * -4.0f;
                if (x != 0) //! bewegung
                    player.fv.fa(new Vector3(x / dt, 0, 0));
                if (motion_use)
                    handle_motion(ref mot, dt);
                // Start pauses; setPause unschedules TickGame, so this frame's movement still
                // completes.
                if ((data.Buttons & GamePadButtons.Start) != 0) //!pause
                    setPause();
            }
        }

        private void move_sprites(float dt)
        {
            // Iterates backwards so remove_sprite can delete at i without skipping the next
            // element.
            for (int i = sprites.Count - 1; !(i < 0); --i )
            {
                // Each sprite moves left by its own width per call, that is per level entry. A
                // sprite is removed once its left edge would go past 0.
                float p = sprites[i].Position.X - sprites[i].bounds.Max.X;
                if ( p < 0)
                    remove_sprite(i);
                else
                    sprites[i].Position =  new Vector2( p, sprites[i].Position.Y);
            }
        }

        /// <summary>
        /// Removes the sprite from the scene and the list at the same index, keeping both in step.
        /// </summary>
        private void remove_sprite(int i)
        {
            scene.RemoveChild(sprites[i], true);
            sprites.RemoveAt(i);
        }

        #endregion private-methods

        #region pause-methods

        /// <summary>
        /// Unschedules the scene's callbacks, including both ticks, keeps only handle_input
        /// running, shows the overlay and freezes animations.
        /// </summary>
        public void setPause()
        {
            Scheduler.Instance.UnscheduleAll(scene);
            Scheduler.Instance.Schedule(scene, handle_input);
            pause = true;
            scene.Interface.Visible = true;
               AnimationenPause = true;
        }

        /// <summary>
        /// Restores TickGame every frame and TickBottom every second, hides the overlay and resumes
        /// animations.
        /// </summary>
        public void remPause()
        {
            Scheduler.Instance.UnscheduleAll(scene);
            Scheduler.Instance.Schedule(scene, TickGame);
            Scheduler.Instance.Schedule(scene, TickBottom, 1.0f);
            pause = false;
            scene.Interface.Visible = false;
            AnimationenPause = false;
        }

        #endregion pause-methods


        #region render-methode

        /// <summary>
        /// Draws one frame: update, render, swap buffers, then PostSwap.
        /// </summary>
        public void render()
        {
            Director.Instance.Update();
            Director.Instance.Render();
            Director.Instance.GL.Context.SwapBuffers();
            Director.Instance.PostSwap();
        }

        //! hardwarekontroller
        private float XAxis(GamePadData data)
        {
            // The D-pad overrides the stick; right gives −1 and left +1, and the stick's sign is
            // flipped to match.
            if (Input2.GamePad0.Right.Down)
                return -1.0f;
            else if (Input2.GamePad0.Left.Down)
                return 1.0f;
            else
                return FilterAnalogValue(data.AnalogLeftX, 0.08f) * -1;
        }
        /// <summary>
        /// Up gives −1 and down +1; the stick value keeps its own sign.
        /// </summary>
        private float YAxis(GamePadData data)
        {
            if (Input2.GamePad0.Up.Down)
                return -1.0f;
            else if (Input2.GamePad0.Down.Down)
                return 1.0f;
            else
                return FilterAnalogValue(data.AnalogLeftY, 0.08f);
        }
        /// <summary>
        /// Applies a deadzone and rescales the rest to 0..1 with the original sign. Example with
        /// deadzone 0.08: 0.5 becomes (0.5 − 0.08) / 0.92 ≈ 0.457, 0.05 becomes 0, and 0 becomes 0.
        /// </summary>
        private float FilterAnalogValue(float value, float deadzone)
        {
            float sVal, pVal;
            sVal = (value > 0) ? 1.0f : -1.0f;
            pVal = value * sVal;
            if (pVal < deadzone)
            {
                return 0.0f;
            }
            return (sVal * (pVal - deadzone) / (1 - deadzone));
        }

        #endregion render-methode


        #region getter & setters

        public bool isPause()
        {
            return pause;
        }

        public bool isRunning()
        {
            return run;
        }

        /// <summary>
        /// Write-only switch that pauses or resumes the actions of every obstacle and the player
        /// together.
        /// </summary>
        private bool AnimationenPause
        {
            set
            {
                for (int i = 0; i < sprites.Count; ++i)
                    sprites[i].BodySprite.ActionsPaused = value; 
                player.BodySprite.ActionsPaused = value;
            }
        }
        #endregion getter & setters
    }
}
