/*
 * Builds the UI scenes and the title. Animated adds an Animator, applies a controller and returns
 * the Animator, so UI_Labine and UI_Canvas can be handed theirs. Most components are configured
 * inside the Add lambda, which also creates the child objects, Images and Buttons they reference.
 * Title instead sets fields on the TitleScene that Build.Root returns.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using static Play.Build;

namespace Play
{
    public static partial class Scenes
    {
        static Animator Animated(GameObject go, AnimatorController controller)
        {
            return Add<Animator>(go).Use(controller);
        }

        /// <summary>The fade: "in" and "out" play once and stay at their end, "loading" loops.</summary>
        static void Transition()
        {
            var ui = Obj("UI_Transition", tag: "UI");
            Animated(ui, new AnimatorController("in").State("in", 0.5f).State("loading", 0.5f, loop: true).State("out", 0.5f));
            ui.AddComponent<ARPG_UI.UI_Transition>();
        }

        /// <summary>The HUD: stage title (BG), portrait (labine), HP state and two stamina digits.</summary>
        static void UI_Main()
        {
            var canvas = Obj("UI_Main", tag: "UI");
            canvas.AddComponent<Canvas>();
            // The stage title plays once through "title" and falls back to none. This Animator
            // becomes UI_Canvas.BG at the end.
            var bg = Animated(Obj("BG", canvas.transform), new AnimatorController("none").State("none", 1, loop: true).State("title", 2, next: "none"));

            var labine = Obj("Labine", canvas.transform);
            var main = Obj("main", labine.transform);
            var face = new AnimatorController("default").State("default", 1, loop: true).State("bad", 1, loop: true).State("dead", 1);
            var mask = Obj("mask", labine.transform);
            var blink = Obj("blink", labine.transform);
            // Blinking is driven by one bool, close. UI_Blink keeps the eye open for 2 to 4 and
            // closed for 0.1 to 0.2, per its min and max fields.
            Animated(blink, new AnimatorController("open").State("open", 1, loop: true).State("closed", 1, loop: true)
                .OnBool("close", true, "closed").OnBool("close", false, "open"));
            Add<UI_Blink>(blink, b => { b.openTimeMin = 2; b.openTimeMax = 4; b.closeTimeMin = 0.1f; b.closeTimeMax = 0.2f; });
            var dead = Obj("dead", labine.transform);
            Add<UI_Labine>(labine, l =>
            {
                l.normal = Assets.Blank("labine_normal");
                l.dead = Assets.Blank("labine_dead");
                // Animators and Images are added to main, mask and dead here, while UI_Labine is
                // configured, so each field gets the component on its own child.
                l.mainAnimator = Animated(main, face);
                l.maskAnimator = Animated(mask, new AnimatorController("off").State("off", 1, loop: true).State("on", 1, loop: true)
                    .OnBool("dead", true, "on").OnBool("dead", false, "off"));
                l.objectBlink = blink;
                l.mainImage = main.AddComponent<Image>();
                l.deadImage = dead.AddComponent<Image>();
            });

            var hp = Obj("HP", canvas.transform);
            var states = new AnimatorController("HP_G");
            // Builds a steady state for each colour and a transition state toward each other
            // colour. For G that is HP_G, HP_GtoY (then HP_Y) and HP_GtoR (then HP_R), nine states
            // in all.
            foreach (var s in new[] { "G", "Y", "R" })
            {
                states.State("HP_" + s, 1, loop: true);
                foreach (var to in new[] { "G", "Y", "R" })
                    if (to != s) states.State("HP_" + s + "to" + to, 0.5f, next: "HP_" + to);
            }
            Animated(hp, states);
            // These are the same 50 and 25 as PlayerManager's start rates.
            Add<ARPG_UI.UI_HP>(hp, h => { h.HP_Y_StartRate = 50; h.HP_R_StartRate = 25; });

            var stamina = Obj("Stamina", canvas.transform);
            Add<ARPG_UI.UI_Stamina>(stamina, s =>
            {
                // The tens digit comes first, then the ones.
                s.arrayArrowNum = new[] { Obj("digit10", stamina.transform).AddComponent<Image>(), Obj("digit1", stamina.transform).AddComponent<Image>() };
                // Index i holds the sprite num_i, so a digit value indexes its sprite directly.
                s.arrayNum = Enumerable.Range(0, 10).Select(i => Assets.Blank("num_" + i)).ToArray();
            });
            canvas.AddComponent<ARPG_UI.UI_Canvas>().BG = bg;
        }

        static void UI_GameOver()
        {
            var ui = Obj("UI_GameOver", tag: "UI");
            // Start plays once over 2 and has neither loop nor next.
            Animated(ui, new AnimatorController("Start").State("Start", 2));
            ui.AddComponent<ARPG_UI.UI_GameOver>();
        }

        /// <summary>Key configuration and volume, shown while paused.</summary>
        static void UI_Configuration()
        {
            var ui = Obj("UI_Configuration", tag: "UI");
            // Each button gets a child Text object.
            Button Button(string name)
            {
                var b = Obj(name, ui.transform).AddComponent<Button>();
                Obj("Text", b.transform).AddComponent<Text>();
                return b;
            }
            Add<UI_Configuration>(ui, c =>
            {
                c.ButtonKeyConfig_Next = Button("Next");
                c.ButtonKeyConfig_Prev = Button("Prev");
                c.ButtonKeyConfig_Reset = Button("Reset");
                c.ButtonKeyConfig_AllReset = Button("AllReset");
                c.textLabel = Obj("Label", ui.transform).AddComponent<Text>();
                c.arrayButtonKeyConfigKeyCode = new[] { Button("Key0"), Button("Key1"), Button("Key2") };
                c.SliderBGM = Obj("SliderBGM", ui.transform).AddComponent<Slider>();
            });
        }

        /// <summary>The title: any key after the wait, the description, any key again, fade to the first stage.</summary>
        static void Title()
        {
            var title = Build.Root<TitleScene>("Root");
            var canvas = Obj("Canvas", title.transform);
            canvas.AddComponent<Canvas>();
            title.titleImage = Obj("title", canvas.transform).AddComponent<Image>();
            title.blackImage = Obj("black", canvas.transform).AddComponent<Image>();
            // These are the wait and fade times for the title's steps, in the order the summary
            // lists them.
            title.timeTitleWait = 1;
            title.timeTitleToDescription = 0.5f;
            title.timeDescriptionWait = 0.5f;
            title.timeToGame = 0.5f;
        }
    }
}
