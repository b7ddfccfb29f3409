// Stand-in for the game host: the generated On.* hook events that src/ subscribes to. Each hook
// added wraps the chain before it, so the last one added runs first and its orig reaches the
// earlier ones and, at the end, the game's own part. The host's own method runs the whole chain.
using System;

namespace On
{
    internal static class HookChain
    {
        internal static TOrig Wrap<TOrig>(Delegate hooks, TOrig own, Func<Delegate, TOrig, TOrig> wrap)
        {
            TOrig chain = own;
            foreach (Delegate hook in hooks?.GetInvocationList() ?? new Delegate[0]) chain = wrap(hook, chain);
            return chain;
        }
    }

    public static class RainWorld
    {
        public delegate void orig_OnModsInit(global::RainWorld self);
        public delegate void hook_OnModsInit(orig_OnModsInit orig, global::RainWorld self);
        public static event hook_OnModsInit OnModsInit;

        internal static void Run_OnModsInit(orig_OnModsInit own, global::RainWorld self) =>
            HookChain.Wrap(OnModsInit, own, (hook, inner) => s => ((hook_OnModsInit)hook)(inner, s))(self);
    }

    public static class Player
    {
        public delegate void orig_ctor(global::Player self, AbstractCreature abstractCreature, World world);
        public delegate void hook_ctor(orig_ctor orig, global::Player self, AbstractCreature abstractCreature, World world);
        public static event hook_ctor ctor;

        public delegate void orig_Update(global::Player self, bool eu);
        public delegate void hook_Update(orig_Update orig, global::Player self, bool eu);
        public static event hook_Update Update;

        public delegate void orig_ThrowObject(global::Player self, int grasp, bool eu);
        public delegate void hook_ThrowObject(orig_ThrowObject orig, global::Player self, int grasp, bool eu);
        public static event hook_ThrowObject ThrowObject;

        internal static void Run_ctor(orig_ctor own, global::Player self, AbstractCreature abstractCreature, World world) =>
            HookChain.Wrap(ctor, own, (hook, inner) => (s, a, w) => ((hook_ctor)hook)(inner, s, a, w))(self, abstractCreature, world);

        internal static void Run_Update(orig_Update own, global::Player self, bool eu) =>
            HookChain.Wrap(Update, own, (hook, inner) => (s, e) => ((hook_Update)hook)(inner, s, e))(self, eu);

        internal static void Run_ThrowObject(orig_ThrowObject own, global::Player self, int grasp, bool eu) =>
            HookChain.Wrap(ThrowObject, own, (hook, inner) => (s, g, e) => ((hook_ThrowObject)hook)(inner, s, g, e))(self, grasp, eu);
    }

    namespace HUD
    {
        public static class HUD
        {
            public delegate void orig_InitSinglePlayerHud(global::HUD.HUD self, RoomCamera cam);
            public delegate void hook_InitSinglePlayerHud(orig_InitSinglePlayerHud orig, global::HUD.HUD self, RoomCamera cam);
            public static event hook_InitSinglePlayerHud InitSinglePlayerHud;

            internal static void Run_InitSinglePlayerHud(orig_InitSinglePlayerHud own, global::HUD.HUD self, RoomCamera cam) =>
                HookChain.Wrap(InitSinglePlayerHud, own, (hook, inner) => (s, c) => ((hook_InitSinglePlayerHud)hook)(inner, s, c))(self, cam);
        }
    }
}
