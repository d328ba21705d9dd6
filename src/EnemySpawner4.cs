/// <summary>
/// The EnemySpawner as another level sets it up; listed after EnemySpawner on the same object.
/// </summary>
public class EnemySpawner4 : EnemySpawner {
}
