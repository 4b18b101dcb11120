/*
 * Keeps traffic moving on two Bezier roads. Start spawns one random car on each curve after a
 * random delay of up to 2 s. Whenever a car reports that its move is complete, a new random car is
 * spawned on that same curve, so each road always has a car cycling along it.
 */
using UnityEngine;

public class Memory_RoadController : MonoBehaviour
{
    public Memory_Car[] prefab_CarsArr;

    public BezierCurve roadTraectoryUp;
    public BezierCurve roadTraectoryDown;

    void OnCarMoveComplete(Memory_Car car)
    {
        this.GenerateCar(car.Traectory, Random.Range(0f, 2f));
    }

    private void GenerateCar(BezierCurve traectory, float delay)
    {
        Memory_Car carTmp = Instantiate(this.prefab_CarsArr[Random.Range(0, this.prefab_CarsArr.Length)]) as Memory_Car;

        // Parks the new car at z 100 until Move positions it.
        carTmp.transform.position = new Vector3(0, 0, 100);

        if (traectory == roadTraectoryDown)
        {
            // Cars on the lower road are mirrored on x so they face the other way.
            carTmp.transform.localScale = new Vector3(-carTmp.transform.localScale.x, carTmp.transform.localScale.y, carTmp.transform.localScale.z);
        }

        carTmp.transform.parent = this.transform;

        // Passes a random value between 0.04 and 0.06 with the start delay; the car hands itself
        // back through OnCarMoveComplete to chain the next spawn.
        carTmp.Move(traectory, Random.Range(0.04f, 0.06f), delay);

        carTmp.OnCarMoveComplete = OnCarMoveComplete;
    }



    // Use this for initialization
    void Start()
    {
        this.GenerateCar(this.roadTraectoryUp, Random.Range(0f, 2f));
        this.GenerateCar(this.roadTraectoryDown, Random.Range(0f, 2f));
    }

    // Update is called once per frame
    void Update()
    {

    }
}
