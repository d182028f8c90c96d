/*
 * Reuses car objects instead of making new ones each time. Each road counts down on its own. When
 * a road's count runs out, a car is taken from the pool, or made from CarPrefab if the pool is
 * empty, then placed at the road's start with a random speed and added to GameController's shared
 * Cars list. Cars past EndZ are switched off, taken off that list and put back in the pool.
 * GameController.Instance must exist before the first Update.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the cars: sends them down the four roads at random intervals and takes back those past
/// the field.
/// </summary>
public class PoolContainer : MonoBehaviour
{
    public static PoolContainer Instance;

    public GameObject CarPrefab;

    // The middles of the four roads, as ChickenMoverBot's areas split x.
    private static readonly float[] RoadCenters = { -8.3f, -2.6f, 2.6f, 8.3f };
    private const float StartZ = -30f;
    private const float EndZ = 30f;
    private readonly List<CarMover> _pool = new List<CarMover>();
    /// <summary>
    /// Seconds left on each road until its next car. Awake spreads the first cars over 0 to 2 s,
    /// and later gaps are 2 to 5 s.
    /// </summary>
    private readonly float[] _nextCar = new float[RoadCenters.Length];

    void Awake()
    {
        Instance = this;
        for (int road = 0; road < RoadCenters.Length; road++)
            _nextCar[road] = Random.Range(0f, 2f);
    }

    void Update()
    {
        List<CarMover> cars = GameController.Instance.Cars;
        // Loops over a copy, because Release removes cars from this same list.
        foreach (var car in cars.ToArray())
        {
            if (car.transform.position.z > EndZ)
                Release(car);
        }
        for (int road = 0; road < RoadCenters.Length; road++)
        {
            _nextCar[road] -= Time.deltaTime;
            if (_nextCar[road] > 0)
                continue;
            _nextCar[road] = Random.Range(2f, 5f);
            CarMover car;
            if (_pool.Count > 0)
            {
                // Takes the last car, so removing it shifts no other entries.
                car = _pool[_pool.Count - 1];
                _pool.RemoveAt(_pool.Count - 1);
            }
            else
            {
                car = Instantiate(CarPrefab).GetComponent<CarMover>();
            }
            car.transform.position = new Vector3(RoadCenters[road], 0, StartZ);
            car.Speed = Random.Range(6f, 10f);
            car.gameObject.SetActive(true);
            cars.Add(car);
        }
    }

    void Release(CarMover car)
    {
        car.gameObject.SetActive(false);
        GameController.Instance.Cars.Remove(car);
        _pool.Add(car);
    }

    public void ReleaseAllCars()
    {
        foreach (var car in GameController.Instance.Cars.ToArray())
            Release(car);
    }
}
