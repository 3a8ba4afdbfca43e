/// <summary>
/// Something that can be returned to its pool; safe skips an object destroyed outside the pool.
/// </summary>
public interface IDespawn
{
	void Despawn( bool safe = false );
}
