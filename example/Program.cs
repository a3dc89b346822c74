// The start: does the engine's part for two players (scenes, ship editor, frames, keys) with the game's classes.
using System.Linq;
using UnityEngine;

// Index 0 keeps the world that is already current. Each player gets the world at its own index,
// and any GameObject made while World.current points at a world joins that world's objects list.
World[] worlds = { World.current, new World() };
BlockTypes[][] designs = { new[] { BlockTypes.Laser, BlockTypes.Turret, BlockTypes.Cloak, BlockTypes.Shield }, new[] { BlockTypes.Shield, BlockTypes.Laser } };
ShipHandler[] handlers = new ShipHandler[2];
for (int p = 0; p < 2; p++) {
    World.current = worlds[p];
    new GameObject("SpaceCamera").AddComponent<SU_SpaceSceneCamera>();
    handlers[p] = new GameObject("ShipHandler").AddComponent<ShipHandler>();
    // Both handlers get viewID 1, so PhotonView.Update treats them as copies of one object, and an
    // RPC sent by either one is run on the other.
    handlers[p].gameObject.AddComponent<PhotonView>().viewID = 1;
    GameObject asteroid = new GameObject("Asteroid") { tag = "Asteroid" };
    asteroid.AddComponent<VitalsModule>();
    asteroid.AddComponent<Asteroid>();
    asteroid.AddComponent<MeshCollider>().mesh = (Mesh)Resources.Load("Meshes/Asteroid", typeof(Mesh));
    asteroid.transform.position = new Vector3(0, -2, 30);
    asteroid.transform.localScale = Vector3.one * 6;
    GameObject editor = new GameObject("ShipEditor");
    for (int i = 0; i < designs[p].Length; i++) {
        Transform block = ((GameObject)Object.Instantiate(BlockHandler.Instance.GetBlockGO(designs[p][i]))).transform;
        block.parent = editor.transform;
        // Blocks sit one unit apart along x in design order: player 0 gets Laser at 0, Turret at
        // 1, Cloak at 2 and Shield at 3.
        block.localPosition = new Vector3(i, 0, 0);
        block.Rotate(new Vector3(designs[p][i] == BlockTypes.Turret ? 90 : 0, 0, 0));
    }
    handlers[p].SaveShip(editor);
    Object.Destroy(editor);
}
World.Frame(0.02f);
for (int p = 0; p < 2; p++) {
    World.current = worlds[p];
    handlers[p].NetworkCreateSelf();
    new GameObject("_Radar2013").transform.position = new Vector3(2, -1, 10);
    UtilityRadar radar = new GameObject("ScreenRadar").AddComponent<UtilityRadar>();
    // GameObject.Find searches only World.current and returns the first match in its objects list,
    // so each radar centres on a ship in its own player's world.
    radar.centerObject = GameObject.Find("LoadedSpaceship").transform;
    radar.RadaObjects = new[] { new UtilityRadar.RComp { TagName = "Asteroid" } };
}
World.current = worlds[0];
Step("join", 2);
// HandleInitiateInput maps Alpha1 plus a ControlGroups value to that group, so Alpha1 is Laser,
// Alpha3 Cloak and Alpha4 Shield. Press holds the key for exactly one frame.
Press(KeyCode.Alpha1, "laser", 30);
Input.SetKey(KeyCode.Alpha2, true);
Step("turret held", 25);
Input.SetKey(KeyCode.Alpha2, false);
Step("turret released", 5);
Press(KeyCode.Alpha3, "cloak raised", 220);
Press(KeyCode.Alpha3, "cloak lowered", 270);
Press(KeyCode.Alpha4, "shield raised", 270);
Input.SetAxis("Mouse X", 2);
Step("turn", 5);
Input.SetAxis("Mouse X", 0);
// With m_Speed 10 and a Time.deltaTime of 0.02, each frame moves the ship 0.2 units along its own
// forward, which is 6 units over these 30 frames.
Input.SetAxis("Vertical", 1);
Step("move", 30);
Input.SetAxis("Vertical", 0);
// At 0.02 s a frame, NetworkMovement moves the copy 10 × 0.02 = 0.2 of the remaining gap each
// frame. After 60 frames about 0.8^60, roughly 1.5e-6, of the gap is left.
Step("copy follows", 60);
WeaponMissile missile = new GameObject("Missile").AddComponent<WeaponMissile>();
missile.gameObject.AddComponent<Rigidbody>();
missile.gameObject.AddComponent<MeshCollider>().mesh = (Mesh)Resources.Load("Meshes/Missile", typeof(Mesh));
missile.m_TargetGO = GameObject.Find("Asteroid");
missile.transform.position = GameObject.Find("LoadedSpaceship").transform.position + Vector3.up * 3;
Step("missile", 250);

void Press(KeyCode key, string step, int frames) {
    Input.SetKey(key, true);
    World.Frame(0.02f);
    Input.SetKey(key, false);
    Step(step, frames);
}

// Runs the frames, then prints one line on what each world holds.
void Step(string step, int frames) {
    for (int i = 0; i < frames; i++) { World.Frame(0.02f); }
    string line = "== " + step + ":";
    foreach (World w in worlds) {
        line += " ||";
        foreach (GameObject ship in w.objects.FindAll(o => o.name == "LoadedSpaceship")) {
            // A ship with no UtilityShieldGO child gives null here, and the bool conversion in
            // shield && then reads false, so no shield is printed.
            Renderer shield = ship.GetComponentInChildren<UtilityShieldGO>()?.renderer;
            line += " ship " + ship.GetPhotonView().viewID + " [" + string.Join(" ", ship.GetComponentsInChildren<AttachableBlock>().Select(b => b.m_BlockType))
                + "] at " + ship.transform.position + (ship.GetComponent<MeshRenderer>().enabled ? "" : " cloaked") + (shield && shield.enabled ? " shield" : "") + ";";
        }
        GameObject asteroid = w.objects.Find(o => o.name == "Asteroid");
        // The bool conversion is false when Find returned null or the asteroid is destroyed, and
        // then gone is printed instead of its health.
        line += " blips " + w.objects.Count(o => o.name == "RadarBlip") + ", asteroid " + (asteroid ? asteroid.GetComponent<VitalsModule>().m_Health + "" : "gone");
    }
    System.Console.WriteLine(line);
}
