/// <summary>
/// Holds runtime particle data in arrays marked NonSerialized, so none of it is saved with the
/// object and it has to be rebuilt after loading. Clone makes a copy whose arrays are separate from
/// the source's, so later writes to one cache do not show in the other. Each array is copied
/// shallowly with Array.Clone: floats, ints, bools, vectors and colors are duplicated element by
/// element, while Transform entries still refer to the same scene objects. Every array Clone copies
/// must be non-null before the call, except emission.
/// </summary>
public class PlaygroundCache 
{
	[System.NonSerializedAttribute] public float[] size;
	[System.NonSerializedAttribute] public float[] life;
	[System.NonSerializedAttribute] public float[] birth;
	[System.NonSerializedAttribute] public float[] birthDelay;
	[System.NonSerializedAttribute] public float[] death;
	[System.NonSerializedAttribute] public bool[] emission;
	[System.NonSerializedAttribute] public bool[] rebirth;
	[System.NonSerializedAttribute] public float[] lifetimeOffset;
	[System.NonSerializedAttribute] public UnityEngine.Vector3[] velocity;
	[System.NonSerializedAttribute] public UnityEngine.Vector3[] initialVelocity;
	[System.NonSerializedAttribute] public UnityEngine.Vector3[] initialLocalVelocity;

	[System.NonSerializedAttribute] public UnityEngine.Vector3[] targetPosition;
	[System.NonSerializedAttribute] public UnityEngine.Vector3[] previousTargetPosition;
	[System.NonSerializedAttribute] public UnityEngine.Vector3[] previousParticlePosition;
	[System.NonSerializedAttribute] public UnityEngine.Vector3[] scatterPosition;

	[System.NonSerializedAttribute] public float[] initialRotation;
	[System.NonSerializedAttribute] public float[] rotationSpeed;
	[System.NonSerializedAttribute] public UnityEngine.Transform[] parent;
	[System.NonSerializedAttribute] public UnityEngine.Color32[] color;

	[System.NonSerializedAttribute] public bool[] changedByProperty;
	[System.NonSerializedAttribute] public bool[] changedByPropertyColor;
	[System.NonSerializedAttribute] public bool[] changedByPropertyColorLerp;
	[System.NonSerializedAttribute] public bool[] changedByPropertyColorKeepAlpha;
	[System.NonSerializedAttribute] public bool[] changedByPropertySize;
	[System.NonSerializedAttribute] public bool[] changedByPropertyTarget;
	[System.NonSerializedAttribute] public bool[] changedByPropertyDeath;

	[System.NonSerializedAttribute] public int[] propertyTarget;
	[System.NonSerializedAttribute] public int[] propertyId;
	[System.NonSerializedAttribute] public int[] propertyColorId;

	public PlaygroundCache()
	{
	}
	
	/// <summary>
	/// Allocates a fresh cache and assigns each copied array to it. Arrays that are not copied stay
	/// null in the result, as set by the empty constructor.
	/// </summary>
	public PlaygroundCache Clone()
	{
		PlaygroundCache clonedStateCache = new PlaygroundCache();

		// Array.Clone returns object, so each copy is cast back to its element type with as. The
		// copy keeps the source array's length.
		clonedStateCache.size = this.size.Clone() as float[];
		clonedStateCache.life = this.life.Clone() as float[];
		clonedStateCache.birth = this.birth.Clone() as float[];
		clonedStateCache.birthDelay = this.birthDelay.Clone() as float[];
		clonedStateCache.death = this.death.Clone() as float[];
		// Emission is the only array checked for null. A null emission gives a null copy, but any
		// other null array throws a NullReferenceException here.
		clonedStateCache.emission = this.emission == null ? null : this.emission.Clone() as bool[];
		clonedStateCache.rebirth = this.rebirth.Clone() as bool[];
		clonedStateCache.lifetimeOffset = this.lifetimeOffset.Clone() as float[];
		clonedStateCache.velocity = this.velocity.Clone() as UnityEngine.Vector3[];
		clonedStateCache.targetPosition = this.targetPosition.Clone() as UnityEngine.Vector3[];
		clonedStateCache.previousTargetPosition = this.previousTargetPosition.Clone() as UnityEngine.Vector3[];
		clonedStateCache.previousParticlePosition = this.previousParticlePosition.Clone() as UnityEngine.Vector3[];
		clonedStateCache.scatterPosition = this.scatterPosition.Clone() as UnityEngine.Vector3[];									
		clonedStateCache.initialRotation = this.initialRotation.Clone() as float[];
		clonedStateCache.rotationSpeed = this.rotationSpeed.Clone() as float[];
		// Only the array is duplicated. Both caches' entries point to the same Transform
		// instances, so moving one of them affects particles in both caches.
		clonedStateCache.parent = this.parent.Clone() as UnityEngine.Transform[];
		clonedStateCache.color = this.color.Clone() as UnityEngine.Color32[];

		// These flag arrays are copied by value, so changing a flag on the clone leaves the source
		// cache unchanged.
		clonedStateCache.changedByProperty = this.changedByProperty.Clone() as bool[];
		clonedStateCache.changedByPropertyColor = this.changedByPropertyColor.Clone() as bool[];							
		clonedStateCache.changedByPropertyColorLerp = this.changedByPropertyColorLerp.Clone() as bool[];
		clonedStateCache.changedByPropertyColorKeepAlpha = this.changedByPropertyColorKeepAlpha.Clone() as bool[];							
		clonedStateCache.changedByPropertySize = this.changedByPropertySize.Clone() as bool[];
		clonedStateCache.changedByPropertyTarget = this.changedByPropertyTarget.Clone() as bool[];
		clonedStateCache.changedByPropertyDeath = this.changedByPropertyDeath.Clone() as bool[];									
		clonedStateCache.propertyTarget = this.propertyTarget.Clone() as int[];
		clonedStateCache.propertyId = this.propertyId.Clone() as int[];
		clonedStateCache.propertyColorId = this.propertyColorId.Clone() as int[];
		
		return clonedStateCache;		
	}
}
