/*
 * Pairs a dead car with the car credited for the kill, which may be null.
 */
using UnityEngine;



public class CarDie_Data_fianl
{
    public CarBase hitCar;
    public CarBase deadCar;
}
